// Part of the stand-in for the Unity player: the scene table, in build order. Each scene the code loads
// holds its root objects: a view under Resources/ (what the scene file would hold), or "type:Name" for a
// bare object holding that component. A scene that a build starts at holds the app's object, which reads the settings.
using UnityEngine.SceneManagement;

public static class SceneTable
{
    public static readonly (string name, string[] roots)[] Scenes =
    {
        ("Launch", new[] { "type:App", "Scenes/Launch/Canvas" }),
        ("Jump", new[] { "Scenes/Jump/Canvas" }),
        ("Home2", new[] { "Scenes/Home2/Canvas", "Scenes/Home2/SDKManager", "Scenes/Home2/PaySDK", "type:AudioManager", "type:SceneMain" }),
        ("UpdateResourceScene", new string[0]),
        ("LevelScene", new[] { "Scenes/LevelScene/MainCamera", "Scenes/LevelScene/Canvas", "Scenes/LevelScene/Canvas_Editor", "Scenes/LevelScene/Video", "type:TimeManager", "Scenes/Home2/SDKManager" }),
        ("TDEditor_Marry", new[] { "type:App", "Scenes/TDEditor_Marry/Canvas", "Scenes/TDEditor_Marry/Canvas_Editor", "type:SelectObjectSingleton", "Scenes/TDEditor_Marry/EditorWork", "Scenes/TDEditor_Marry/WorldGround", "type:DrawPathManager", "type:Init3DStage", "type:WebFlashInteraction", "type:AudioManager", "type:TitleUI" }),
        ("tdview", new[] { "type:App", "Scenes/tdview/Canvas", "Scenes/tdview/Sun", "Scenes/tdview/CharacterControl", "Scenes/Home/TitleUI" }),
        ("Home", new[] { "type:App", "Scenes/Home/Canvas", "Scenes/Home/TitleUI" }),
        ("Logon", new[] { "type:App", "Scenes/Logon/Canvas", "Scenes/Home2/SDKManager" }),
    };


    /// <summary>Hands the table to the engine, once.</summary>
    public static void Install()
    {
        if (SceneManager.table.Count == 0) SceneManager.table.AddRange(Scenes);
    }
}
