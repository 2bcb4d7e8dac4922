/*
 * Slides the editor panel in and out horizontally with DOTween, and opens it automatically on a
 * selection while AutoOpen is set.
 */
using UnityEngine;
using DG.Tweening;
public class EditorPanel : Page
{

    [SerializeField]
    private bool autoOpen = true;

    public bool AutoOpen
    {
        get { return autoOpen; }
        set { autoOpen = value; }
    }

    public override void Start()
    {
        base.Start();
        SelectObjectSingleton.CurrentSelectControl.SelectedEvent.AddListener(OnSelected);
    }

    private void OnSelected(SelectType arg0, SelectedEventArgs arg1)
    {
        if (AutoOpen && arg1.SelectedObject != null)
        {
            // An anchored x above 10 counts as hidden; moving to 0 over 0.2 seconds brings it into
            // view, and the hide button moves it to 337.
            if (pageRoot.anchoredPosition.x > 10)
            {
                pageRoot.DOAnchorPosX(0, 0.2f);
            }
        }
    }

    public void OnHideClick()
    {
        if (pageRoot.anchoredPosition.x > 10)
        {
            pageRoot.DOAnchorPosX(0, 0.2f);
        }
        else
        {
            pageRoot.DOAnchorPosX(337, 0.2f);
        }
    }

    public void OnButtonResultClicked() {


    }
}
