/// <summary>
/// What FileHelper.CopyFile does with a file that is already at the target.
/// </summary>
public enum FileExistType
{
    /// <summary>覆盖</summary>
    Overlay,
}
