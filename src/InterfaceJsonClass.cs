/*
 * Declares an empty InterfaceJsonClass and a serializable PointVirtualResultHistory whose fields
 * are strings that start empty, apart from a data object created up front.
 */
using System;
using LitJson;

public class InterfaceJsonClass
{
}

#region Android
[Serializable]
public class PointVirtualResultHistory
{
    public string code = string.Empty;
    /// <summary>
    /// Created with the object, so data is non-null until something replaces it.
    /// </summary>
    public PointVirtualResultHistoryData data = new PointVirtualResultHistoryData();
    public string end = string.Empty;
    public string message = string.Empty;
    public string page = string.Empty;
    public string pageSize = string.Empty;
    public string param = string.Empty;
    public string resultsCount = string.Empty;
    public string rowCount = string.Empty;
    public string rows = string.Empty;
    public string sql = string.Empty;
    public string start = string.Empty;
}
#endregion
