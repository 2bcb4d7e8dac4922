/*
 * Cabinet version of the object toolbar: it adds a modify button, wired after the base buttons,
 * and plays its own selection clip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 柜子控制器
/// </summary>
public class CabinetHandle : NormalHandle
{
    [SerializeField]
    private Button button_Modify;

    public override void Start()
    {
        base.Start();
        button_Modify.onClick.AddListener(OnModifyClick);
    }

    void OnModifyClick()
    {

    }

    public override void PlayAnim()
    {
        GetComponent<Animation>().Play("SelectCabinetAnim");
    }
}
