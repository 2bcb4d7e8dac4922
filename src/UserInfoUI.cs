/*
 * Toggles a user detail panel from the head button, refreshes the login user's name, VIP expiry
 * and level each time it opens, and raises SetUserInfoClickEvent from the panel's settings button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoUI : MonoBehaviour
{
    [SerializeField]
    public Button HeadBtn;

    public delegate void SetUserInfoButtonEvent();

    public  event SetUserInfoButtonEvent SetUserInfoClickEvent;



    public GameObject UserDetailInfo;
    Text UserName;

    Text UserExpreTime_end;
      
    // Use this for initialization
    void Start () {
        UserDetailInfo.SetActive(false);
        HeadBtn.onClick.AddListener(OnHeadButtonClick);

        // The children are found by position: index 1 is the name text, 3 is the expiry text, 4
        // holds the level images and 5 is the settings button. Reordering the panel's hierarchy
        // breaks these lookups.
        UserName = UserDetailInfo.transform.GetChild(1).GetComponent<Text>();
        UserExpreTime_end = UserDetailInfo.transform.GetChild(3).GetComponent<Text>();

        UserDetailInfo.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(OnSetUserInfoButtonClick);
	}

    private void OnSetUserInfoButtonClick()
    {
        // The panel stays open and nothing happens when no handler is subscribed.
        if (SetUserInfoClickEvent != null)
        {
            UserDetailInfo.SetActive(false);
            SetUserInfoClickEvent();
        }
    }

    private void SetVipLevel(int viplevel)
    {
        Transform levels = UserDetailInfo.transform.GetChild(4);
        // GetComponentsInChildren also returns an Image on the levels object itself, at index 0,
        // and skips inactive children. For level 2 the third Image found turns white and every
        // other one turns grey (106 of 255 on each channel).
        Image[] imgs =  levels.GetComponentsInChildren<Image>() ;

        for(int i = 0;i<imgs.Length;i++)
        {
            if (viplevel == i)
                imgs[i].color = new Color(1, 1, 1);
            else
                imgs[i].color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
        }


    }

  

    void OnHeadButtonClick()
    {

        if (UserDetailInfo.activeSelf)
        {
            UserDetailInfo.SetActive(false);
        }
        else
        {
            // The data is refreshed before the panel is shown, so it reflects the current
            // UserModel login every time it opens.
            ShowUserInfo();
            UserDetailInfo.SetActive(true);
        }
    }

    void ShowUserInfo()
    {
        UserName.text = UserModel.Instance.LoginUserInfo.Name;
        UserExpreTime_end.text = UserModel.Instance.LoginUserInfo.VipRemainingDate;
        SetVipLevel(UserModel.Instance.LoginUserInfo.VipLevel);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
