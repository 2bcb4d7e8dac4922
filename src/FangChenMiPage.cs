/*
 * Anti-addiction settings page with two toggle groups: one picks a play time and the other a
 * rest-to-unlock time. Toggle changes only record the chosen position. Saving checks the member's
 * remaining VIP value, posts the two mapped strings to the server and, on a successful reply,
 * copies them into the user model. On start, the toggles matching the stored values are switched
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FangChenMiPage : Page
{
    [SerializeField]
    private List<Toggle> restToggleList;
    [SerializeField]
    private List<Toggle> gameToggleList;

    [SerializeField]
    private Button button_KeepSet;

    /// <summary>
    /// Each position in a toggle list maps to the string at the same index here, so each list is
    /// expected to hold four toggles in this order.
    /// </summary>
    private string[] gameTimeStrs = new string[] { "15", "30", "45", "60" };
    private string[] unLockTimeStrs = new string[] { "1", "3", "5", "8"};

    private int iGameTime;
    private int iUnLockTime;

    public override void Start()
    {
        base.Start();

        button_KeepSet.onClick.AddListener(EventKeepSet);

        // These listeners are added before SetFangChenMi runs, so switching a toggle on there also
        // sets the matching index. Otherwise, saving unchanged settings would send position 0.
        restToggleList[0].onValueChanged.AddListener((b) => { EventRestChange(b, 0); });
        restToggleList[1].onValueChanged.AddListener((b) => { EventRestChange(b, 1); });
        restToggleList[2].onValueChanged.AddListener((b) => { EventRestChange(b, 2); });
        restToggleList[3].onValueChanged.AddListener((b) => { EventRestChange(b, 3); });
        gameToggleList[0].onValueChanged.AddListener((b) => { EventGameChange(b, 0); });
        gameToggleList[1].onValueChanged.AddListener((b) => { EventGameChange(b, 1); });
        gameToggleList[2].onValueChanged.AddListener((b) => { EventGameChange(b, 2); });
        gameToggleList[3].onValueChanged.AddListener((b) => { EventGameChange(b, 3); });

        SetFangChenMi();
    }

    private void EventRestChange(bool b, int index)
    {
        // Switch-off events are ignored, so the index follows the last toggle turned on.
        if(b)
        {
            iUnLockTime = index;
        }
    }

    private void EventGameChange(bool b, int index)
    {
        if (b)
        {
            iGameTime = index;
        }
    }

    private void EventKeepSet()
    {
        // A remaining value of zero or less blocks saving and shows a no-permission message; the
        // value is parsed as an integer on every save.
        if(int.Parse(UserModel.Instance.LoginUserInfo.VipRemainingDate) <= 0)
        {
            MessageBox.DisplaySimpleMessage("当前没有修改权限", 1.5f);
        }
        else
        {
            ResquestSetAntiAddiction();
        }
        
    }
    /// <summary>
    /// 请求修改防沉迷设置
    /// </summary>
    private void ResquestSetAntiAddiction()
    {
        WWWForm tForm = new WWWForm();
        WwwRequest.SourceUrl = WebPath.SetMemberAntiAddiction();
        tForm.AddField("gameTime", gameTimeStrs[iGameTime]);
        tForm.AddField("unlockTime", unLockTimeStrs[iUnLockTime]);
        
        WwwUpload.Post(WwwRequest, tForm, null, OnHandleSetMemberAntiAddiction, true, true);
    }

    private void OnHandleSetMemberAntiAddiction(WwwObject arg0)
    {
        if (WwwRequest.NoneError)
        {
            APPFirstPageAnalysis data = JsonAnalysis.FromJson<APPFirstPageAnalysis>(WwwRequest.TextContent);

            // The local model changes only when the reply parses, reports success and carries
            // data. A reply without success still shows its message.
            if (data != null && data.Success() && data.Data != null)
            {
                UserModel.Instance.UserAntiAddictionInfo.GameTime = gameTimeStrs[iGameTime];
                UserModel.Instance.UserAntiAddictionInfo.UnlockTime = unLockTimeStrs[iUnLockTime];
                MessageBox.DisplaySimpleMessage(data.Message, 1.5f);
            }
            else if (data != null)
            {
                MessageBox.DisplaySimpleMessage(data.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }

    }

    private void SetFangChenMi()
    {
        for (int i = 0; i < gameToggleList.Count; i++)
        {
            if(UserModel.Instance.UserAntiAddictionInfo.GameTime == gameTimeStrs[i])
            {
                gameToggleList[i].isOn = true;
            }
        }
        for (int i = 0; i < restToggleList.Count; i++)
        {
            if (UserModel.Instance.UserAntiAddictionInfo.UnlockTime == unLockTimeStrs[i])
            {
                restToggleList[i].isOn = true;
            }
        }
    }
}
