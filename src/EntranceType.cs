/// <summary>
/// Where the stage run was entered from, as StageLoaderData.TrainingMode holds it.
/// </summary>
public enum EntranceType
{
    /// <summary>The training courses; 0 is the test.</summary>
    Train = 1,
}
