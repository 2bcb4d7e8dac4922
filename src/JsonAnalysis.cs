using UnityEngine;

/// <summary>
/// JSON of the server's replies and of the saved levels. The reply classes keep their data in
/// [SerializeField] private fields, so this hands on to JsonUtility, which honours them.
/// </summary>
public static class JsonAnalysis
{
    public static T FromJson<T>(string json)
    {
        return JsonUtility.FromJson<T>(json);
    }

    public static string ToJson<T>(T obj)
    {
        return JsonUtility.ToJson(obj);
    }
}
