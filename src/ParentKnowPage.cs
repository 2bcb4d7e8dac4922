using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A note for the parents; its button closes it and calls whoever is waiting on it.
/// </summary>
public class ParentKnowPage : Page
{
    [SerializeField]
    private Button button_Know;

    public UnityEvent EventOnClick = new UnityEvent();

    public override void Start()
    {
        base.Start();
        button_Know.onClick.AddListener(OnClickKnow);
    }

    private void OnClickKnow()
    {
        Display(false);
        EventOnClick.Invoke();
    }
}
