/*
 * A clickable axis handle for moving a model. Hovering tints its shared material and grows it, and
 * a left click inside the collider tells ModelControl.Instance to start an action in
 * controlDirection and raises controlTriggerEvent with that direction. Leaving the collider or
 * releasing the button restores the normal colors and raises the event with ControlDirection.None.
 * The hover size is kept in overScale, and Update eases the real scale toward it each frame. Mouse
 * reactions are skipped while the handle is inactive or ModelControl.Controling is true.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class OnSpaceChangedEvent : UnityEvent<Space>
{
}

public class ModelControlTrigger : MonoBehaviour
{
    [SerializeField]
    private ControlDirection controlDirection;
    private Transform activeTF;
    [SerializeField]
    private Renderer activeRender;
    [SerializeField] private bool active = true;
    public bool Active
    {
        get => active;
        set
        {
            active = value;
            // Colors go through sharedMaterial, so every renderer using the same material changes
            // with this handle. Both branches snap the scale back to the rest size.
            if (active)
            {
                activeRender.sharedMaterial.color = axisColor.NormalToColor;
                activeRender.sharedMaterial.SetColor("_EmissionColor", axisColor.NormalToEmission);
                activeTF.localScale = orginScale;
            }
            else
            {
                activeRender.sharedMaterial.color = axisColor.DisableToColor;
                activeRender.sharedMaterial.SetColor("_EmissionColor", axisColor.DisableToEmission);
                activeTF.localScale = orginScale;
            }
        }
    }

    [SerializeField] private AxisColor axisColor = new AxisColor();
    private Vector3 orginScale = Vector3.one;
    private Vector3 overScale = Vector3.one;
    public ControlTriggerEvent controlTriggerEvent = new ControlTriggerEvent();

    private void Awake()
    {
        activeTF = GetComponent<Transform>();
        // The scale set in the scene becomes both the rest size and the current target. Hovering
        // raises the target to 1.2 times it.
        overScale = orginScale = activeTF.localScale;
        activeRender = GetComponent<Renderer>();
    }

    private void Update()
    {
        if (Active) {
            // A release anywhere drops the highlight, even when the cursor is still over the
            // handle.
            if (Input.GetMouseButtonUp(0)) {
                OnMouseExit();
            }
            // The factor is Time.deltaTime * 10, so at 60 fps each frame closes about a sixth of
            // the remaining gap to overScale.
            activeTF.localScale = Vector3.Lerp(activeTF.localScale, overScale, Time.deltaTime * 10);

        }
    }

    private void OnMouseEnter() {

        if (Active && ModelControl.Controling==false) {
            overScale = orginScale*1.2f;
            activeRender.sharedMaterial.color = axisColor.HighlightToColor;
            activeRender.sharedMaterial.SetColor("_EmissionColor", axisColor.HighlightToEmission);
        }

    }

    private void OnMouseOver()
    {
        if (Active && ModelControl.Instance != null && ModelControl.Controling == false)
        {
            activeRender.sharedMaterial.color = axisColor.HighlightToColor;
            activeRender.sharedMaterial.SetColor("_EmissionColor", axisColor.HighlightToEmission);
            if (Input.GetMouseButtonDown(0))
            {

                ModelControl.Instance.StartDoAction(controlDirection);
                controlTriggerEvent.Invoke(controlDirection);
            }
        }
    }

    private void OnMouseDown()
    {
        if (Active && ModelControl.Controling == false) {

        }
    }

    private void OnMouseExit()
    {

        if (Active && ModelControl.Controling == false)
        {
            activeRender.sharedMaterial.color = axisColor.NormalToColor;
            activeRender.sharedMaterial.SetColor("_EmissionColor", axisColor.NormalToEmission);
            overScale = orginScale;
            controlTriggerEvent.Invoke(ControlDirection.None);
        }
    }
}
