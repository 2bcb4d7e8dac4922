/*
 * Customer service page: Start hooks the quit button to hide the page, and each display fills the
 * email text from company info, falling back to a fixed address when empty, before the base
 * Display runs. UnderlineProperty holds color, position, size and pivot values.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

class UnderlineProperty
{
    public Color _color;
    public Vector3 _position;
    public float _width;
    public float _height;
    public Vector2 _privot;
}
public class ServicePage : Page
{
	[SerializeField]
    private Text textQQ;
    [SerializeField]
    private Text textEmail;
	[SerializeField]
	private Button button_Quit;
    [SerializeField]
    private Toggle toggleTutorial;
    [SerializeField]
    private Toggle toggleService;

    public override void Start()
    {
        base.Start();

        button_Quit.onClick.AddListener(EventQuit);
    }


    public override void Display(bool state)
    {

        if (state)
        {
            PageUIUpdate();
        }
        base.Display(state);
    }


    private void EventQuit()
    {
        Display(false);
    }

    private void PageUIUpdate()
    {
        if (string.IsNullOrEmpty(SceneMain.Instance.ComMgr.CompanyInfo.CsEmail))
        {
            textEmail.text = "service@support.example";
        }
        else { 
            textEmail.text = SceneMain.Instance.ComMgr.CompanyInfo.CsEmail;
        }
    }


    private void Update()
    {
        ISONToggle();
    }

    private void ISONToggle()
    {
        // Runs every frame, so the service toggle always shows the opposite of the tutorial
        // toggle.
        toggleService.isOn = !toggleTutorial.isOn;
    }
}
