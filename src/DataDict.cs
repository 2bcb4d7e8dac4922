/*
 * Serializable record of six strings: Code, CodeDesc, Id, ParentId, Type and TypeDesc. Each one is
 * a private SerializeField exposed through a plain get/set property with no checks, so Unity
 * serialization reads the fields directly and any unset string stays null.
 */
using System;
using UnityEngine;
[Serializable]
public class DataDict
{

    [SerializeField]
    private string code;

    [SerializeField]
    private string codeDesc;
    [SerializeField]
    private string id;
    [SerializeField]
    private string parentId;

    [SerializeField]
    private string type;

    [SerializeField]
    private string typeDesc;

    public string Code
    {
        get { return code; }
        set { code = value; }
    }
    public string CodeDesc
    {
        get { return codeDesc; }
        set { codeDesc = value; }
    }
    public string Id
    {
        get { return id; }
        set { id = value; }
    }
    public string ParentId
    {
        get { return parentId; }
        set { parentId = value; }
    }
    public string Type
    {
        get { return type; }
        set { type = value; }
    }
    public string TypeDesc
    {
        get { return typeDesc; }
        set { typeDesc = value; }
    }
}
