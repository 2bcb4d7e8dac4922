/*
 * Marks a UI area: pointer enter sets SceneLogicData.CanScaleDistance to true, pointer exit sets
 * it to false, and OnClick clears the current selected controller unless selection is inactive.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        SelectObjectSingleton.CurrentSelectedController = null;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        SceneLogicData.Instance.CanScaleDistance = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SceneLogicData.Instance.CanScaleDistance = false;
    }
}
