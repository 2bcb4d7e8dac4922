/*
 * A message-box callback that loads Home2, sets the login-entry flag and resets the operation
 * type, plus an audio texture path.
 */
using UnityEngine;

    public static class Common
    {
    public static void EnterLogon( MessageResult arg0)
    {
        SceneController.JumpToScene("Home2");
        HallLogicData.Instance.IsEnterLogin = true;
        ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Normal;
    }
   
    public static string sAudioTextureUrl= "QingBao/Textures/yinPin";
}
