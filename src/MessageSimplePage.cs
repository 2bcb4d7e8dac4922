/*
 * Message page that finds the Text child named Text_SimpleMessage under pageRoot during InitPage,
 * so the property stays null until InitPage has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageSimplePage : Page {

    #region 属性

    public Text Text_SimpleMessage {
        get { return text_SimpleMessage; }
        set { text_SimpleMessage = value; }
    }

    #endregion

    #region 字段

    private Text text_SimpleMessage;

    #endregion

    public override void InitPage() {
        base.InitPage();
        text_SimpleMessage = ExtendTools.GetChildComponent<Text>(pageRoot, "Text_SimpleMessage");
    }
}
