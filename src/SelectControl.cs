/*
 * Mouse picking for scene objects. A ray is set either from the mouse or from the camera toward a
 * world point, then UpdateSelect or CheckSelected casts it against LayerFilter up to maxDistance.
 * Results go into one shared SelectedEventArgs, whose Hit setter derives the hit controller and
 * its EObject. SelectedEvent is then raised with Enter, Over or Exit. Listeners always receive
 * that same object, so it changes between events. activeEvent records whether an Enter has been
 * raised without a matching Exit.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable] public class SelectedEvent : UnityEvent<SelectType, SelectedEventArgs>
{
}

[Serializable]
public class SelectControl
{
    [SerializeField]
    private Camera enabledCamera;
    private bool activeEvent;
    [SerializeField]
    private LayerMask layerFilter = new LayerMask();
    public Camera EnabledCamera
    {
        get { return enabledCamera; }
        set
        {
            enabledCamera = value;

        }
    }
    public LayerMask LayerFilter
    {
        get { return layerFilter; }
        set
        {
            layerFilter = value;
        }
    }
    public void AddLayer(string layerName)
    {}
    public SelectedEvent SelectedEvent = new SelectedEvent();
    private RaycastHit raycastHit = new RaycastHit();
    private float maxDistance = 1000f;
    [SerializeField]
    private SelectedEventArgs selectedEventArgs = new SelectedEventArgs();
    public float MaxDistance
    {
        get { return maxDistance; }
        set
        {
            maxDistance = value;
        }
    }
    /// <summary>
    /// Setting the controller updates the selected object through SelectedEventArgs. The
    /// SelectedObject assignment that follows raises an Over event.
    /// </summary>
    public IEController SelectedEController
    {
        get { return selectedEventArgs.HitEController; }
        internal set
        {
            this.selectedEventArgs.HitEController = value;
            this.SelectedObject = selectedEventArgs.SelectedObject;
        }
    }
    public EObject SelectedObject
    {
        get
        {
            return selectedEventArgs.SelectedObject;
        }
        // Every assignment raises Over, even when the object is unchanged.
        set
        {
            selectedEventArgs.SelectedObject = value;
            ActiveSelectedEvent(SelectType.Over);
        }
    }
    public void SetRay(Vector3 target) {
        selectedEventArgs.SelectRay = new Ray(EnabledCamera.transform.position, (target - EnabledCamera.transform.position).normalized);
    }
    public void SetRay(){
        selectedEventArgs.SelectRay = EnabledCamera.ScreenPointToRay(Input.mousePosition);
    }
    public void UpdateSelect() {
        if (Physics.Raycast(selectedEventArgs.SelectRay, out raycastHit, maxDistance, LayerFilter))
        {
            // A temporary args object is used only to find which controller the new hit carries,
            // before the shared one is changed.
            SelectedEventArgs selectEventArgs = new SelectedEventArgs();
            selectEventArgs.Hit = raycastHit;
            // Case: a hit without a controller while something is selected. Exit is raised, the
            // shared hit is replaced (which clears the selection), and then Enter is raised with
            // no object.
            if (selectEventArgs.HitEController== null)
            {
                if (SelectedEController != null)
                {
                    ActiveSelectedEvent(SelectType.Exit);
                    selectedEventArgs.Hit = selectEventArgs.Hit;
                    ActiveSelectedEvent(SelectType.Enter);
                    activeEvent = false;
                }
            }
            else
            {
                // The same controller as before gives Over. A different one gives Exit for the old
                // target and Enter for the new one.
                if (selectedEventArgs.HitEController == null)
                {
                    selectedEventArgs.Hit = selectEventArgs.Hit;
                }
                else if (selectedEventArgs.HitEController == selectEventArgs.HitEController)
                {
                    selectedEventArgs.Hit = selectEventArgs.Hit;
                    ActiveSelectedEvent(SelectType.Over);
                }
                else
                {

                    ActiveSelectedEvent(SelectType.Exit);
                    selectedEventArgs.Hit = selectEventArgs.Hit;
                    ActiveSelectedEvent(SelectType.Enter);
                }
                // The first hit with a controller after a miss raises one extra Enter.
                if (activeEvent == false)
                {
                    activeEvent = true;
                    ActiveSelectedEvent(SelectType.Enter);
                }
            }
        }
        else
        {
            // On a miss, Exit is raised only once. The controller is cleared after listeners have
            // seen it.
            if (activeEvent)
            {
                activeEvent = false;
                ActiveSelectedEvent(SelectType.Exit);
                selectedEventArgs.HitEController = null;
            }

        }
    }
    /// <summary>
    /// This always raises Over. On a miss it first stores an empty hit, which clears the controller
    /// and the selected object.
    /// </summary>
    public void CheckSelected() {
        if (Physics.Raycast(selectedEventArgs.SelectRay, out raycastHit, maxDistance, LayerFilter))
        {
            selectedEventArgs.Hit = raycastHit;
            ActiveSelectedEvent(SelectType.Over);
        }
        else
        {
           selectedEventArgs.Hit = new RaycastHit();
            ActiveSelectedEvent(SelectType.Over);
        }
      
    }
    public void DestorySelectedObject()
    {
        activeEvent = false;
        // A PathPoint with SequenceID 1 also removes its whole line segment. The segment id is
        // read before the object is destroyed.
        if (selectedEventArgs.SelectedObject is PathPoint && ((PathPoint)selectedEventArgs.SelectedObject).SequenceID == 1)
        {
            int lineSegmentID = ((PathPoint)selectedEventArgs.SelectedObject).LineSegmentID;
            if (selectedEventArgs.SelectedObject != null)
            {
                selectedEventArgs.HitEController.DestroyEobject();
                selectedEventArgs.Hit = new RaycastHit();
            }
            ActiveSelectedEvent(SelectType.Exit);
            DrawPathManager.Instance.DeleteLineSegment(lineSegmentID);
        }
        else
        {
            if (selectedEventArgs.SelectedObject != null)
            {
                selectedEventArgs.HitEController.DestroyEobject();
                selectedEventArgs.Hit = new RaycastHit();
             
            }
            ActiveSelectedEvent(SelectType.Exit);
        }
    }
    private void ActiveSelectedEvent(SelectType selecttype) {
        SelectedEvent.Invoke(selecttype, selectedEventArgs);
    }
    public void Reset() {


        // Nothing happens when no object is selected. Otherwise listeners get Exit with the
        // selection already cleared.
        if (selectedEventArgs.SelectedObject !=null)
        {
            selectedEventArgs.Hit = new RaycastHit();
            SelectedEvent.Invoke(SelectType.Exit, selectedEventArgs);
            activeEvent = false;
        }
      
    }

}
