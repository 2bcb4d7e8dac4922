/*
 * Scroll-list item for a class entry; InitItem runs the base setup first and then registers the
 * check button's click handler, and ClassItemInfo adds no data to ScrollItemInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassItem : ScrollItem<ClassItemInfo> {

    #region 序列化
    [SerializeField]
    private Button button_Check;

    #endregion

    #region 继承函数

    public override void InitItem() {
        base.InitItem();
        button_Check.onClick.AddListener(EventCheck);
    }

    #endregion

    #region 自定义函数

    private void EventCheck() {

    }

    #endregion
}

[System.Serializable]
public class ClassItemInfo : ScrollItemInfo {

}
