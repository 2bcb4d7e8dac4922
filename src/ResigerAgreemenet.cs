/*
 * Serializable holder for a content string and an id string, both kept in private serialized
 * fields and exposed through plain get and set properties.
 */
using UnityEngine;



[System.Serializable]
public class ResigerAgreemenet
{
    [SerializeField]
    private string content;
    [SerializeField]
    private string id;

    public string Content
    {
        get
        {
            return content;
        }

        set
        {
            content = value;
        }
    }

    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }
}
