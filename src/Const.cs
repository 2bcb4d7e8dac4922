/// <summary>
/// Constants the client shares with the server.
/// </summary>
public static class Const
{
    /// <summary>
    /// Type codes of the server's data dictionary (DataDict.Type): SceneLogicData.GetDataDictListByType
    /// picks the entries of one kind by them.
    /// </summary>
    public static class DataDictType
    {
        public const string Gametype = "gametype";
        public const string Gamedifficulty = "gamedifficulty";
        public const string Gamestate = "gamestate";
        public const string Gametest = "gametest";
        public const string Abilitygrade = "abilitygrade";
        public const string SchoolAges = "schoolAges";
    }
}
