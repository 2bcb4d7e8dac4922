/*
 * Listens for changes to the shadow-type dropdown, passing the selected option index to
 * OnValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowSet : MonoBehaviour
{
    [SerializeField]
    private Light lightP;
    [SerializeField]
    private Dropdown shadowType;

    private void Start()
    {
        shadowType.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(int arg0)
    {
    }
}
