using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The title bar that outlives scenes: its back, home and refresh buttons call whatever the
/// current scene bound to them.
/// </summary>
public class TitleUI : MonoBehaviour
{
    public static TitleUI Instance;

    [SerializeField]
    private Button backButton;
    [SerializeField]
    private Button homeButton;
    [SerializeField]
    private Button freshButton;

    public event UnityAction titleBackClickEvent;
    public event UnityAction titleHomeClickEvent;
    public event UnityAction titleFreshClickEvent;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        backButton.onClick.AddListener(delegate { if (titleBackClickEvent != null) titleBackClickEvent(); });
        homeButton.onClick.AddListener(delegate { if (titleHomeClickEvent != null) titleHomeClickEvent(); });
        freshButton.onClick.AddListener(delegate { if (titleFreshClickEvent != null) titleFreshClickEvent(); });
    }

    /// <summary>
    /// Drops what the last scene bound, before the next scene binds its own.
    /// </summary>
    public void ClearBindingEvent()
    {
        titleBackClickEvent = null;
        titleHomeClickEvent = null;
        titleFreshClickEvent = null;
    }
}
