/*
 * Carries a loaded text string and its raw bytes for a WwwObject.
 */
using UnityEngine;
using System;

[Serializable]
public class WwwText : WwwObject 
{
    /// <summary>
    /// 字符串文本内容
    /// </summary>
    [SerializeField]
    private string textContent = string.Empty;
    public string TextContent
    {
        get { return textContent; }
        set { textContent = value; }
    }
    /// <summary>
    /// Www字节数组
    /// </summary>
    [SerializeField]
    private byte[] data = new byte[0];
    public byte[] Data
    {
        get { return data; }
        set { data = value; }
    }
    public override void Dispose()
    {
        base.Dispose();
        // Resetting to an empty string and an empty array, matching the initial values, keeps
        // later reads from getting null.
        textContent = string.Empty;
        data = new byte[0];
    }
}
