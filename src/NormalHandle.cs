/*
 * Toolbar for a selected scene object. Move, Rotate and Scale turn off object selection, give the
 * chosen mode to ModelControl, then disable all four buttons. Delete asks SelectObjectSingleton to
 * destroy the selection and leaves the toolbar as it is. Display changes only interactability, so
 * the buttons stay visible while disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalHandle : Page
{
    [SerializeField]
    private Button button_Move;
    [SerializeField]
    private Button button_Rotate;
    [SerializeField]
    private Button button_Scale;
    [SerializeField]
    private Button button_Delete;

    public override void Start()
    {
        base.Start();

        button_Move.onClick.AddListener(OnMoveClick);
        button_Rotate.onClick.AddListener(OnRotateClick);
        button_Scale.onClick.AddListener(OnScaleClick);
        button_Delete.onClick.AddListener(OnDeleteClick);
    }

    void OnMoveClick()
    {
        // All three transform buttons follow the same three steps. Display(false) leaves the
        // toolbar disabled until something calls Display(true).
        SelectObjectSingleton.Active = false;
        ModelControl.StartControl(ControlType.Move);
        Display(false);
    }

    void OnRotateClick()
    {
        SelectObjectSingleton.Active = false;
        ModelControl.StartControl(ControlType.Rotate);
        Display(false);
    }

    void OnScaleClick()
    {
        SelectObjectSingleton.Active = false;
        ModelControl.StartControl(ControlType.Scale);
        Display(false);
    }

    void OnDeleteClick()
    {
        SelectObjectSingleton.DestorySelectedObject();
    }

    public override void Display(bool state)
    {
        button_Move.interactable = state;
        button_Rotate.interactable = state;
        button_Scale.interactable = state;
        button_Delete.interactable = state;
    }

    /// <summary>
    /// Virtual so a subclass can play another clip. It needs an Animation component on the same
    /// GameObject.
    /// </summary>
    public virtual void PlayAnim()
    {
        GetComponent<Animation>().Play("SelectNormalAnim");
    }
}
