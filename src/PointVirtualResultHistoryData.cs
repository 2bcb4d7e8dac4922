using System;

/// <summary>
/// The saved history of a point's virtual results; it carries no data of its own.
/// </summary>
[Serializable]
public class PointVirtualResultHistoryData
{

}
