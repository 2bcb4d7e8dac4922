using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Three input fields, x, y and z, that edit an EVector3. Ending the edit of any of them raises
/// onEndEdit with a new vector read from all three. Only the axes the vector may change on take
/// input, and none while the fields are disabled.
/// </summary>
public class InputFieldVector3 : MonoBehaviour
{
    [Serializable]
    public class EVector3Event : UnityEvent<EVector3> { }

    [SerializeField]
    private InputField x;
    [SerializeField]
    private InputField y;
    [SerializeField]
    private InputField z;

    public EVector3Event onEndEdit = new EVector3Event();

    private ControlDirection enabledAxes = ControlDirection.XYZ;
    private bool uiEnabled = true;

    void Awake()
    {
        x.onEndEdit.AddListener(OnFieldEndEdit);
        y.onEndEdit.AddListener(OnFieldEndEdit);
        z.onEndEdit.AddListener(OnFieldEndEdit);
    }

    /// <summary>
    /// Shows value in the fields, or empties them when value is null, and lets only the
    /// enabledAxes fields take input.
    /// </summary>
    public void SetVector3(EVector3 value, ControlDirection enabledAxes)
    {
        x.text = value == null ? string.Empty : value.X.ToString();
        y.text = value == null ? string.Empty : value.Y.ToString();
        z.text = value == null ? string.Empty : value.Z.ToString();
        this.enabledAxes = enabledAxes;
        UpdateInteractable();
    }

    public void EnableUI(bool enable)
    {
        uiEnabled = enable;
        UpdateInteractable();
    }

    private void UpdateInteractable()
    {
        x.interactable = uiEnabled && (enabledAxes == ControlDirection.X || enabledAxes == ControlDirection.XY || enabledAxes == ControlDirection.ZX || enabledAxes == ControlDirection.XYZ);
        y.interactable = uiEnabled && (enabledAxes == ControlDirection.Y || enabledAxes == ControlDirection.XY || enabledAxes == ControlDirection.YZ || enabledAxes == ControlDirection.XYZ);
        z.interactable = uiEnabled && (enabledAxes == ControlDirection.Z || enabledAxes == ControlDirection.YZ || enabledAxes == ControlDirection.ZX || enabledAxes == ControlDirection.XYZ);
    }

    /// <summary>
    /// A field that does not hold a number reads as 0.
    /// </summary>
    private void OnFieldEndEdit(string text)
    {
        float vx, vy, vz;
        float.TryParse(x.text, out vx);
        float.TryParse(y.text, out vy);
        float.TryParse(z.text, out vz);
        onEndEdit.Invoke(new EVector3(vx, vy, vz));
    }
}
