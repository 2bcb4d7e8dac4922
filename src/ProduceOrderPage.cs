/*
 * Lets a user fill in and submit a level's settings, then upload the level through two requests.
 * Toggle, dropdown and field listeners write straight into the ThemeData singleton. ShowInfo
 * copies that data back into the controls whenever the page is shown. On submit, the form is
 * checked and copied into LevelData, and a coroutine uploads the whole ThemeData as a JSON file to
 * get a config URL. CheckCanCreateTheme then posts either a create or a modify form, and
 * OnSumbitEnd handles the reply. The serializable classes at the end are plain field-and-property
 * records for JSON.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// 生产订单页面
/// </summary>
public class ProduceOrderPage : Page {
    /// <summary>
    /// Despite its label, this button clears the level's identity and version and then runs the
    /// normal submit. The upload is therefore always sent as a new level, not as a change to the
    /// current one.
    /// </summary>
    public Button m_EditorOrder;                //编辑订单按钮
    public Button m_SumbitOrder;                //发送按钮
    /// <summary>
    /// The selected index is cast directly to AnimSpecialType, so the dropdown's options must be
    /// listed in the same order as the enum values.
    /// </summary>
    [SerializeField] Dropdown dropdownEffect;   //关卡切换特效下拉框
    [SerializeField] WebGLNativeInputField inputFieldlevelName;        //关卡名称
    [SerializeField] WebGLNativeInputField inputFieldlevelDes;         //关卡描述
    [SerializeField] InputField inputFieldlevelNum;         //关卡编号
    [SerializeField] InputField inputFieldlevelDefaulCode;  //关卡编号(自动生成)
    [SerializeField] InputField inputFieldlevelTheme;       //主题编号(自动生成)
    [SerializeField] InputField inputFieldLevelDelayTime;   //正常关卡时间
    [SerializeField] InputField inputFieldLevelMaxErrorTime;//容错错误次数
    [SerializeField] InputField inputFieldLevelNormolTime;  //标准时间
    [SerializeField] InputField inputFieldLevelCutdownTime; //惩罚关卡时间
    [SerializeField] InputField inputFieldChildAges;        //适合年龄
    [SerializeField] Toggle toggleTestStage;                //是否需要测试阶段
    [SerializeField] Toggle toggleOpenState;                //是否只对老师开放(若开启，老师预览关卡时，不会提问)
    /// <summary>
    /// The order of this list sets the character positions in LevelData.Label: position n is '1'
    /// when toggle n is on and '0' when it is off.
    /// </summary>
    [SerializeField] List<Toggle> ToggleList;               //特性列表
    [SerializeField] Toggle toggleAnswerTip;                //是否有答错提示
    [SerializeField] Toggle toggleResetOption;              //答错后是否重置选项状态
    [SerializeField] Toggle toggleAudioPlay;                //是否设置为音频层(音频出现后逻辑才算开始)
    [SerializeField] InputField inputFieldLevelTeffectSpeed;//切换时长
    [SerializeField] Text textLevelTeffect;                 //切换时长文本
    [SerializeField] Text textLevelFanZhuanTime;            //翻转时长文本

    /// <summary>
    /// Static, so one value is shared by every instance of the page. Submit copies both into
    /// LevelData, but nothing in this class assigns them.
    /// </summary>
    public static string psychologicalRate;//心理占比
    public static string attentionRate;//注意占比

    /// <summary>
    /// These changes apply to ThemeData as soon as a control changes, before any submit. The
    /// dropdown is optional, so it is checked before its listener is added.
    /// </summary>
    public override void Start() {
        base.Start();

        //订单按钮按键监听
        m_EditorOrder.onClick.AddListener(OnButtonEditorClick);
        m_SumbitOrder.onClick.AddListener(OnButtonSumbitClick);
        toggleTestStage.onValueChanged.AddListener(OnToggleTestStage);
        toggleOpenState.onValueChanged.AddListener(OnToggleOpenState);
        toggleAnswerTip.onValueChanged.AddListener(OnToggleAnswerTip);
        toggleResetOption.onValueChanged.AddListener(OnToggleResetOption);
        toggleAudioPlay.onValueChanged.AddListener(OnToggleAudioPlay);
        inputFieldLevelTeffectSpeed.onEndEdit.AddListener(OninputFieldTeffectSpeed);
        if (dropdownEffect) {
            dropdownEffect.onValueChanged.AddListener(DropdownEffectValueChanged);
        }
    }

    /// <summary>
    /// Public way to refresh every control from the current ThemeData without going through
    /// Display.
    /// </summary>
    public void Init() {
        ShowInfo();
    }

    /// <summary>
    /// Runs when editing of the speed field ends. Empty or non-numeric text makes float.Parse
    /// throw; the empty catch then keeps the previous IAnimTime. The parse uses the current
    /// culture's decimal separator.
    /// </summary>
    private void OninputFieldTeffectSpeed(string argo) {
        try {
            float speed = float.Parse(argo);

            ThemeData.Instance.LevelData.AnimationClass.IAnimTime = speed;
        } catch (Exception) {
        }
    }

    /// <summary>
    /// 检测可是否要经过测试池测试
    /// </summary>
    /// <param name="value"></param>
    private void OnToggleTestStage(bool value) {
        // Stored as the string "1" or "0" because ShowInfo compares it with "1" and it is posted
        // as the canTest form field.
        if (value)
            ThemeData.Instance.EduMenuData.ICanTest = "1";
        else
            ThemeData.Instance.EduMenuData.ICanTest = "0";
    }
    /// <summary>
    /// 检测是否只对老师开放（老师预览时，关卡倡导者将被关闭）
    /// </summary>
    /// <param name="value"></param>
    private void OnToggleOpenState(bool value) {
        // Same "1"/"0" encoding as ICanTest; this value is posted as the state form field.
        if (value)
            ThemeData.Instance.EduMenuData.Open = "1";
        else
            ThemeData.Instance.EduMenuData.Open = "0";
    }
    /// <summary>
    /// 打开或关闭答错提示
    /// </summary>
    /// <param name="value"></param>
    private void OnToggleAnswerTip(bool value) {
        // The three bool toggles below write their flag straight into LevelData with no
        // conversion.
        ThemeData.Instance.LevelData.BAnswerTip = value;
    }

    /// <summary>
    /// 播放或关闭音频层
    /// </summary>
    /// <param name="value"></param>
    private void OnToggleAudioPlay(bool value) {
        ThemeData.Instance.LevelData.BAudioPlay = value;
    }

    /// <summary>
    /// 打开或关闭答错重置选项
    /// </summary>
    /// <param name="value"></param>
    private void OnToggleResetOption(bool value) {
        ThemeData.Instance.LevelData.BResetOption = value;
    }

    private void DropdownEffectValueChanged(int nIndex) {
        // No range check is made here. ShowInfo reads this type on the next display to decide
        // whether the speed row and which of its labels are shown.
        ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType = (AnimSpecialType)nIndex;
    }

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <param name="state"></param>
    public override void Display(bool state) {
        // Controls are refreshed only when the page is shown; hiding it leaves the fields and
        // ThemeData unchanged.
        base.Display(state);
        if (state) {
            ShowInfo();
        }
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    private void ShowInfo() {
        inputFieldlevelName.text = ThemeData.Instance.LevelData.PsychologicalRate;
        inputFieldlevelName.text = ThemeData.Instance.LevelData.AttentionRate;
        inputFieldlevelName.text = ThemeData.Instance.LevelData.Name;
        inputFieldlevelDes.text = ThemeData.Instance.LevelData.Des;
        inputFieldlevelNum.text = ThemeData.Instance.LevelData.Code.ToString();
        // Shows the code prefix without the trailing level code. Ages and Star are joined with no
        // separator: for Category "A", CategoryOne "B", CategoryTwo "C", Ages 6, Star "2" and
        // Version "3", the field reads "A_B_C_62_3_".
        inputFieldlevelDefaulCode.text = ThemeData.Instance.EduMenuData.Category + "_" +
            ThemeData.Instance.EduMenuData.CategoryOne + "_" +
            ThemeData.Instance.EduMenuData.CategoryTwo + "_" +
            ThemeData.Instance.LevelData.Ages +
            ThemeData.Instance.EduMenuData.Star + "_" +
            ThemeData.Instance.LevelData.Version + "_";
        inputFieldLevelCutdownTime.text = ThemeData.Instance.LevelData.CutdownTime.ToString();
        inputFieldLevelDelayTime.text = ThemeData.Instance.LevelData.DelayTime.ToString();
        inputFieldLevelMaxErrorTime.text = ThemeData.Instance.LevelData.MaxErrorTime.ToString();
        inputFieldLevelNormolTime.text = ThemeData.Instance.LevelData.NormolTime.ToString();

        // The speed input's grandparent transform is treated as the whole row. The row is shown
        // only for effect types other than Normol.
        ExtendTools.SetGameObjectActive(inputFieldLevelTeffectSpeed.transform.parent.parent, ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType != AnimSpecialType.Normol);
        if (ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType != AnimSpecialType.Normol) {
            // FanZhuan shows the flip-duration label; every other non-Normol type shows the
            // general switch-duration label. For Normol the row is hidden, so neither label is
            // changed.
            if (ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType == AnimSpecialType.FanZhuan) {
                ExtendTools.SetGameObjectActive(textLevelFanZhuanTime, true);
                ExtendTools.SetGameObjectActive(textLevelTeffect, false);
            } else {
                ExtendTools.SetGameObjectActive(textLevelFanZhuanTime, false);
                ExtendTools.SetGameObjectActive(textLevelTeffect, true);
            }
        }
        inputFieldLevelTeffectSpeed.text = ThemeData.Instance.LevelData.AnimationClass.IAnimTime.ToString();

        // Version must parse as an int or this throws. Each ShowInfo call raises it by one, so the
        // field above shows "_3_" while LevelData afterwards holds "4", and that newer value is
        // what the submitted code uses.
        ThemeData.Instance.LevelData.Version = (int.Parse(ThemeData.Instance.LevelData.Version) + 1).ToString();

        // Decodes the label string into the toggles: "1011" sets toggles 0, 2 and 3 on and toggle
        // 1 off. Labels shorter than four characters leave the toggles as they were.
        char[] sLabels = ThemeData.Instance.LevelData.Label.ToCharArray();
        if (sLabels.Length >= 4) {
            for (int nLoop = 0; nLoop < ToggleList.Count; nLoop++) {
                if (sLabels[nLoop] == '1') {
                    ToggleList[nLoop].isOn = true;
                } else {
                    ToggleList[nLoop].isOn = false;
                }
            }
        }

        // Setting isOn raises onValueChanged only when the state actually changes. The listener
        // then writes "1" or "0" back through OnToggleOpenState.
        if (ThemeData.Instance.EduMenuData.Open == "1") {
            toggleOpenState.isOn = true;
        } else {
            toggleOpenState.isOn = false;
        }
        if (ThemeData.Instance.EduMenuData.ICanTest == "1") {
            toggleTestStage.isOn = true;
        } else {
            toggleTestStage.isOn = false;
        }
        // Assigning these may also raise their listeners, which write back the same bool they were
        // set from.
        toggleAnswerTip.isOn = ThemeData.Instance.LevelData.BAnswerTip;
        toggleAudioPlay.isOn = ThemeData.Instance.LevelData.BAudioPlay;
        toggleResetOption.isOn = ThemeData.Instance.LevelData.BResetOption;

        // A level with neither its own Id nor an editor id is treated as new, and the submit
        // button is hidden. Only the edit button, which always goes down the create path, can then
        // upload it.
        if (string.IsNullOrEmpty(ThemeData.Instance.LevelData.Id.ToString())
            && string.IsNullOrEmpty(SceneLogicData.Instance.EditorLevelID))
            ExtendTools.SetGameObjectActive(m_SumbitOrder.transform, false);
        else
            ExtendTools.SetGameObjectActive(m_SumbitOrder.transform, true);
    }

    private void UpdateShowUI() {
    }

    /// <summary>
    /// 编辑按钮回调
    /// </summary>
    private void OnButtonEditorClick() {
        // Clearing both ids makes CheckCanCreateTheme choose OnSumbitCreateTheme. Version restarts
        // at "1", so the generated code ends in "_1_" followed by the level code.
        ThemeData.Instance.LevelData.Id = string.Empty;
        SceneLogicData.Instance.EditorLevelID = string.Empty;
        ThemeData.Instance.LevelData.Version = "1";
        OnButtonSumbitClick();
    }
    /// <summary>
    /// Matches the MessageBox callback signature; it only hides this page.
    /// </summary>
    public void EnterEditor(MessageResult arg0) {
        Display(false);
    }

    /// <summary>
    /// Holds the URL and the response of whichever create or modify post was sent last. OnSumbitEnd
    /// reads its result from this field, not from its argument.
    /// </summary>
    WwwText wt = new WwwText();

    /// <summary>
    /// 提交按钮回调
    /// </summary>
    private void OnButtonSumbitClick() {
        // Checks run in order: name first, then at least one feature toggle. Either failure shows
        // a two-second message and sends nothing.
        if (string.IsNullOrEmpty(inputFieldlevelName.text)) {
            MessageBox.DisplayBoxDelay("关卡名称不能为空", 2);
            return;
        }

        //提交数据信息
        bool bHasSeleted = false;
        for (int nLoop = 0; nLoop < ToggleList.Count; nLoop++) {
            if (ToggleList[nLoop].isOn) {
                bHasSeleted = true;
                break;
            }
        }

        if (!bHasSeleted) {
            MessageBox.DisplayBoxDelay("注意品质必须至少选一个", 2);
            return;
        }

        // Every parse happens inside this try. A time field that is not an integer throws, the
        // failure message is shown and no upload starts. Fields assigned before the failing line
        // stay changed in LevelData.
        try {
            ThemeData.Instance.LevelData.Name = inputFieldlevelName.text;
            ThemeData.Instance.LevelData.PsychologicalRate = psychologicalRate;
            ThemeData.Instance.LevelData.AttentionRate = attentionRate;
            ThemeData.Instance.LevelData.Des = inputFieldlevelDes.text;
            ThemeData.Instance.LevelData.Code = inputFieldlevelNum.text;
            ThemeData.Instance.LevelData.CutdownTime = int.Parse(inputFieldLevelCutdownTime.text);
            ThemeData.Instance.LevelData.DelayTime = int.Parse(inputFieldLevelDelayTime.text);
            ThemeData.Instance.LevelData.MaxErrorTime = int.Parse(inputFieldLevelMaxErrorTime.text);
            ThemeData.Instance.LevelData.NormolTime = int.Parse(inputFieldLevelNormolTime.text);
            ThemeData.Instance.LevelData.AnimationClass.IAnimTime = float.Parse(inputFieldLevelTeffectSpeed.text);

            // For the "line" channel, answer data is recomputed first so the serialized ThemeData
            // carries the current answers.
            if (ThemeData.Instance.EduMenuData.Channel == "line") {
                ThemeData.Instance.LevelData.ResultDrawLineData.ResultAnswerData();
            }

            // Builds the label from the toggles in list order: on, off, on, on gives "1011".
            string sLabel = string.Empty;
            for (int nLoop = 0; nLoop < ToggleList.Count; nLoop++) {
                if (ToggleList[nLoop].isOn) {
                    sLabel += "1";
                } else {
                    sLabel += "0";
                }
            }
            ThemeData.Instance.LevelData.Label = sLabel;

            // The upload continues asynchronously. Create or modify runs only after the coroutine
            // gets a 200 response.
            StartCoroutine(Request(WebPath.UpLoadStageFilePath()));
        } catch (Exception ex) {
            Debug.Log(ex);
            MessageBox.DisplayBox("生成关卡失败，已取消！");
        }
    }

    /// <summary>
    /// Serializes the entire ThemeData singleton with JsonUtility and sends it as a file field
    /// named "resource", along with the token field.
    /// </summary>
    IEnumerator Request(string url) {
        string jsonData = JsonUtility.ToJson(ThemeData.Instance);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        WWWForm wf = new WWWForm();
        // The file name is the current local time in ticks plus ".json", so uploads made at
        // different moments get different names.
        wf.AddBinaryData("resource", postBytes, DateTime.Now.Ticks.ToString() + ".json");
        wf.AddField("token", WwwUpload.Token);
        UnityWebRequest request = UnityWebRequest.Post(url, wf);

        yield return request.Send();

        // Only HTTP 200 moves on to creating or modifying the level. A token-loss code sends the
        // user to log in again; any other code shows the raw response body.
        if (request.responseCode == 200) {
            string sRes = request.downloadHandler.text;

            //解析json
            UploadFileResultInfoAnalysis resultInfo = JsonAnalysis.FromJson<UploadFileResultInfoAnalysis>(sRes);

            // The returned config URL is kept in LevelData and later posted as the configUrl
            // field.
            ThemeData.Instance.LevelData.Url = resultInfo.Data.ConfigUrl;

            Debug.Log("提交主题附件 Path:" + ThemeData.Instance.LevelData.Url);
            CheckCanCreateTheme();
        } else if (WwwCode.IsTokenLose(request.responseCode.ToString())) {
            string strContent = "token失效,请重新登录";
            MessageBox.DisplayBox(strContent, Common.EnterLogon);
        } else {
            MessageBox.DisplayBox(request.downloadHandler.text);
        }
    }

    /// <summary>
    /// 检测是创建主题 还是修改主题
    /// </summary>
    private void CheckCanCreateTheme() {
        // The create path runs only when both LevelData.Id and EditorLevelID are empty; any stored
        // id leads to modify.
        if (string.IsNullOrEmpty(ThemeData.Instance.LevelData.Id.ToString())
            && string.IsNullOrEmpty(SceneLogicData.Instance.EditorLevelID)) {
            Debug.Log("OnSumbitCreateTheme");
            OnSumbitCreateTheme();
        } else {
            Debug.Log("OnSumbitModifyTheme");
            OnSumbitModifyTheme();
        }
    }

    /// <summary>
    /// Sends the same fields as OnSumbitCreateTheme, plus the level id, to the modify endpoint.
    /// </summary>
    private void OnSumbitModifyTheme() {
        WWWForm wf = new WWWForm();

        wf.AddField("name", ThemeData.Instance.LevelData.Name);//主题名称
        wf.AddField("target", ThemeData.Instance.EduMenuData.Category);//课程名称
        wf.AddField("problem", ThemeData.Instance.EduMenuData.CategoryOne);//课程范畴
        wf.AddField("chooseWay", ThemeData.Instance.EduMenuData.CategoryTwo);//课程范畴
        wf.AddField("type", ThemeData.Instance.EduMenuData.Channel);//玩法类型
        wf.AddField("difficulty", ThemeData.Instance.EduMenuData.Star);//难度
        wf.AddField("schoolAgeLabel", ThemeData.Instance.EduMenuData.SchoolAges);//适合年龄段
        wf.AddField("psychologicalRate", PercentagePage.psychologicalRate);//心理占比
        wf.AddField("attentionRate", PercentagePage.attentionRate);//注意占比
        wf.AddField("state", ThemeData.Instance.EduMenuData.Open);//属性
        wf.AddField("gameLength", ThemeData.Instance.LevelData.DelayTime);//游戏时长
        wf.AddField("punishmentGameLength", ThemeData.Instance.LevelData.CutdownTime);
        wf.AddField("maxError", ThemeData.Instance.LevelData.MaxErrorTime);
        wf.AddField("suitablAge", ThemeData.Instance.LevelData.Ages);//适合年龄

        wf.AddField("canTest", ThemeData.Instance.EduMenuData.ICanTest);//是否需要经过测试

        #region 生成关卡编号
        // Full level code is the ShowInfo prefix plus the level code: with Code "07" the earlier
        // example gives "A_B_C_62_3_07".
        string sLevelName = ThemeData.Instance.EduMenuData.Category + "_" +
            ThemeData.Instance.EduMenuData.CategoryOne + "_" +
            ThemeData.Instance.EduMenuData.CategoryTwo + "_" +
            ThemeData.Instance.LevelData.Ages.ToString() +
            ThemeData.Instance.EduMenuData.Star + "_" +
            ThemeData.Instance.LevelData.Version + "_" +
            ThemeData.Instance.LevelData.Code;
        wf.AddField("code", sLevelName);//编号
        #endregion

        wf.AddField("configUrl", ThemeData.Instance.LevelData.Url);

        // When the level has no Id, the editor id is used instead. Writing it back into LevelData
        // keeps it for later submits.
        if (string.IsNullOrEmpty(ThemeData.Instance.LevelData.Id)) {
            ThemeData.Instance.LevelData.Id = SceneLogicData.Instance.EditorLevelID;
        }

        wf.AddField("id", ThemeData.Instance.LevelData.Id);

        wf.AddField("standardGameLength", ThemeData.Instance.LevelData.NormolTime);

        wf.AddField("label", ThemeData.Instance.LevelData.Label);

        wt.SourceUrl = WebPath.ModifyGameStagePath();

        // WwwUpload sends the form and calls OnSumbitEnd when the request finishes.
        WwwUpload.Post(wt, wf, null, OnSumbitEnd);

        Debug.Log("修改关卡");
    }

    /// <summary>
    /// 创建主题信息
    /// </summary>
    private void OnSumbitCreateTheme() {

        // Builds the create form; it has the same fields as the modify form but no id.
        WWWForm wf = new WWWForm();

        wf.AddField("name", ThemeData.Instance.LevelData.Name);//主题名称
        wf.AddField("target", ThemeData.Instance.EduMenuData.Category);//课程名称
        wf.AddField("problem", ThemeData.Instance.EduMenuData.CategoryOne);//课程范畴
        wf.AddField("chooseWay", ThemeData.Instance.EduMenuData.CategoryTwo);//课程范畴
        wf.AddField("type", ThemeData.Instance.EduMenuData.Channel);//玩法类型
        wf.AddField("difficulty", ThemeData.Instance.EduMenuData.Star);//难度
        wf.AddField("schoolAgeLabel", ThemeData.Instance.EduMenuData.SchoolAges);//适合年龄段
        wf.AddField("psychologicalRate", PercentagePage.psychologicalRate);//心理占比
        wf.AddField("attentionRate", PercentagePage.attentionRate);//注意占比
        wf.AddField("state", ThemeData.Instance.EduMenuData.Open);//属性
        wf.AddField("gameLength", ThemeData.Instance.LevelData.DelayTime);//游戏时长
        wf.AddField("punishmentGameLength", ThemeData.Instance.LevelData.CutdownTime);
        wf.AddField("maxError", ThemeData.Instance.LevelData.MaxErrorTime);
        wf.AddField("suitablAge", ThemeData.Instance.LevelData.Ages);//适合年龄

        wf.AddField("canTest", ThemeData.Instance.EduMenuData.ICanTest);//是否需要经过测试

        #region 生成关卡编号
        string sLevelName = ThemeData.Instance.EduMenuData.Category + "_" +
            ThemeData.Instance.EduMenuData.CategoryOne + "_" +
            ThemeData.Instance.EduMenuData.CategoryTwo + "_" +
            ThemeData.Instance.LevelData.Ages.ToString() +
            ThemeData.Instance.EduMenuData.Star + "_" +
            ThemeData.Instance.LevelData.Version + "_" +
            ThemeData.Instance.LevelData.Code;
        wf.AddField("code", sLevelName);//编号
        #endregion

        wf.AddField("configUrl", ThemeData.Instance.LevelData.Url);

        wf.AddField("standardGameLength", ThemeData.Instance.LevelData.NormolTime);

        wf.AddField("label", ThemeData.Instance.LevelData.Label);

        wt.SourceUrl = WebPath.AddGameStagePath();

        WwwUpload.Post(wt, wf, null, OnSumbitEnd);

        Debug.Log("创建关卡");
    }

    /// <summary>
    /// Success needs both a transport without error and a JSON Code of "200". The returned Data is
    /// stored as EditorLevelID, so submitting again from this page takes the modify path.
    /// </summary>
    private void OnSumbitEnd(WwwObject arg0) {
        if (wt.NoneError) {
            Debug.Log("生成订单结果反馈：" + wt.TextContent);

            RegisterAnalysis register = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);

            if (register.Code == "200") {
                SceneLogicData.Instance.EditorLevelID = register.Data;

                // Rebuilds the same level code that was posted, so the success message names it.
                string sLevelCode = ThemeData.Instance.EduMenuData.Category + "_" +
                    ThemeData.Instance.EduMenuData.CategoryOne + "_" +
                    ThemeData.Instance.EduMenuData.CategoryTwo + "_" +
                    ThemeData.Instance.LevelData.Ages.ToString() +
                    ThemeData.Instance.EduMenuData.Star + "_" +
                    ThemeData.Instance.LevelData.Version + "_" +
                    ThemeData.Instance.LevelData.Code;

                string strContent = "关卡[" + sLevelCode + "]上传成功";
                // After the user confirms the message, EnterTheme hides this page.
                MessageBox.DisplayBox(strContent, EnterTheme);
            } else if (WwwCode.IsTokenLose(register.Code)) {
                string strContent = "token失效,请重新登录";
                MessageBox.DisplayBox(strContent, Common.EnterLogon);
            } else {
                MessageBox.DisplayBox(register.Message);
                Debug.Log("配置文件地址：" + ThemeData.Instance.LevelData.Url);
            }
        } else {
            MessageBox.DisplayBox("生成订单失败，请稍后再试");
        }
    }

    /// <summary>
    /// Hides the page once the success message is dismissed.
    /// </summary>
    public void EnterTheme(MessageResult arg0) {
        Display(false);
    }
}

#region JsonMapper类

//最外层
[Serializable]
public class OrderFullInfo {
    //Token
    [SerializeField]
    string token;
    //登录时间
    [SerializeField]
    ClientMsg clientMsg;
    //资源订单信息
    [SerializeField]
    ProduceSumbitOrderInfo orderInfo;
    //主题信息
    [SerializeField]
    ThemeInfo theme;
    //素材列表
    [SerializeField]
    List<MaterialInfo> materialList;
    //酒店资源列表
    [SerializeField]
    List<HotelResoureInfo> hotelResoureList;

    /// <summary>
    /// Only the private fields marked SerializeField are written by JsonUtility, under their own
    /// names such as "token" and "clientMsg". Renaming a field changes its JSON key, while these
    /// properties are not serialized.
    /// </summary>
    public ClientMsg ClientMsg {
        get { return clientMsg; }
        set { clientMsg = value; }
    }
    public ProduceSumbitOrderInfo OrderInfo {
        get { return orderInfo; }
        set { orderInfo = value; }
    }
    public string Token {
        get { return token; }
        set { token = value; }
    }
    public List<MaterialInfo> MaterialList {
        get { return materialList; }
        set { materialList = value; }
    }
    public List<HotelResoureInfo> HotelResoureList {
        get { return hotelResoureList; }
        set { hotelResoureList = value; }
    }
    public ThemeInfo Theme {
        get { return theme; }
        set { theme = value; }
    }
}

//订单素材信息
[Serializable]
public class ProduceSumbitOrderInfo {
    //销售人员
    [SerializeField]
    string salesStaff;
    //订单总价
    [SerializeField]
    string orderPrice;
    //优惠价
    [SerializeField]
    string preferentialPrice;
    //实际支付价格
    [SerializeField]
    string actualPrice;
    //当前状态
    [SerializeField]
    string status;

    /// <summary>
    /// Every price and status is kept as a string, so the JSON carries these values as text, not as
    /// numbers.
    /// </summary>
    public string SalesStaff {
        get { return salesStaff; }
        set { salesStaff = value; }
    }

    public string OrderPrice {
        get { return orderPrice; }
        set { orderPrice = value; }
    }

    public string PreferentialPrice {
        get { return preferentialPrice; }
        set { preferentialPrice = value; }
    }

    public string ActualPrice {
        get { return actualPrice; }
        set { actualPrice = value; }
    }

    public string Status {
        get { return status; }
        set { status = value; }
    }
}

//订单素材主列表
[Serializable]
public class MaterialInfo {
    //素材ID
    [SerializeField]
    string id;
    //素材名称
    [SerializeField]
    string name;
    //素材类型（1：集市素材；2：酒店素材）
    [SerializeField]
    string type;
    //素材路径
    [SerializeField]
    string path;
    //素材缩略图
    [SerializeField]
    string thumbnail;
    //素材3D显示高度
    [SerializeField]
    string threeHigh;
    //素材体积
    [SerializeField]
    string volume;
    //价格
    [SerializeField]
    string price;
    //素材版本
    [SerializeField]
    string version;
    //素材描述
    [SerializeField]
    string description;
    //库存数量
    [SerializeField]
    string useInventory;

    /// <summary>
    /// Properties only read and write the fields. Type holds the material category as a string
    /// code, as noted on its field.
    /// </summary>
    public string Id {
        get { return id; }
        set { id = value; }
    }

    public string Name {
        get { return name; }
        set { name = value; }
    }

    public string Type {
        get { return type; }
        set { type = value; }
    }

    public string Path {
        get { return path; }
        set { path = value; }
    }

    public string Thumbnail {
        get { return thumbnail; }
        set { thumbnail = value; }
    }

    public string ThreeHigh {
        get { return threeHigh; }
        set { threeHigh = value; }
    }

    public string Volume {
        get { return volume; }
        set { volume = value; }
    }

    public string Price {
        get { return price; }
        set { price = value; }
    }

    public string Version {
        get { return version; }
        set { version = value; }
    }

    public string Description {
        get { return description; }
        set { description = value; }
    }

    public string UseInventory {
        get { return useInventory; }
        set { useInventory = value; }
    }
}

//酒店资源主列表
[Serializable]
public class HotelResoureInfo {
    //资源ID
    [SerializeField]
    string id;
    //资源类型
    [SerializeField]
    string classifyName;
    //资源名称
    [SerializeField]
    string name;
    //资源图片
    [SerializeField]
    string pictures;
    //资源视频
    [SerializeField]
    string video;
    //资源价格
    [SerializeField]
    string price;
    //资源描述
    [SerializeField]
    string description;
    //库存数量
    [SerializeField]
    string useInventory;

    /// <summary>
    /// Same pattern as MaterialInfo: string fields serialized by their own names, with properties
    /// that only pass values through.
    /// </summary>
    public string Id {
        get { return id; }
        set { id = value; }
    }

    public string ClassifyName {
        get { return classifyName; }
        set { classifyName = value; }
    }

    public string Name {
        get { return name; }
        set { name = value; }
    }

    public string Pictures {
        get { return pictures; }
        set { pictures = value; }
    }

    public string Video {
        get { return video; }
        set { video = value; }
    }

    public string Price {
        get { return price; }
        set { price = value; }
    }

    public string Description {
        get { return description; }
        set { description = value; }
    }

    public string UseInventory {
        get { return useInventory; }
        set { useInventory = value; }
    }
}

#endregion//—————
