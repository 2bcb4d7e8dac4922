namespace Events
{
    /// <summary>
    /// Message keys of the level editor.
    /// </summary>
    public static class EditorEvent
    {
        public const string LoadDataDictFinish = "LoadDataDictFinish";
        /// <summary>Payload: the picked stage type.</summary>
        public const string SelectStageType = "SelectStageType";
        public const string GetTokenLoadUI = "GetTokenLoadUI";
    }
}
