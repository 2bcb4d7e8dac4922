/// <summary>
/// How a stage list is loaded for a test.
/// </summary>
public enum ExamType
{
    /// <summary>The test run, trainingMode 0.</summary>
    TrialRun = 0,
}
