/*
 * A category column that passes its own position, the picked row and that row's open flag to
 * listeners whenever its scroll value changes.
 */
using UnityEngine;

[System.Serializable]
public class ToolClassifyView : ScrollView<ToolClassifyInfo> {

    [SerializeField]
    private int index;
    [SerializeField]
    ClassifyEvent onClassifyEvent = new ClassifyEvent();
    public int Index {
        get {
            return index;
        }

        set {
            index = value;
        }
    }

    public ClassifyEvent OnClassifyEvent {
        get {
            return onClassifyEvent;
        }

        set {
            onClassifyEvent = value;
        }
    }

    public override void Start() {
        base.Start();
        OnScrollValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(int arg0) {
        // Index lets ToolClassifyManagement know which column raised the event.
        onClassifyEvent.Invoke(index, arg0, GetCurrentSelection().Open);
    }
}
/// <summary>
/// Event data: the column index, the selected row value and the row's Open flag.
/// </summary>
[System.Serializable]
public class ClassifyEvent : UnityEngine.Events.UnityEvent<int, int, bool> { }
