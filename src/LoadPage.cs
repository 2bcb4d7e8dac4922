/*
 * Loading page whose only job is to push a progress value into its slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadPage : Page {

    #region 序列化✮

    [SerializeField]
    private Slider slider_Loading;

    #endregion


    #region 自定义函数

    // 设置进度
    public void SetLoadingValue(float f) {
        slider_Loading.value = f;
    }

    #endregion
}
