/*
 * Extends Button with a Text reference, which Start overwrites with the first Text found on this
 * object or its children.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class EButton : Button
{
    [SerializeField] Text text_Name;
    public Text Text_Name { get => text_Name; set => text_Name = value; }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        Text_Name = GetComponentInChildren<Text>();
    }
}
