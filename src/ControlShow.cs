/*
 * Shows its GameObject only while the incoming direction equals controlDirection, hiding it
 * otherwise.
 */
using UnityEngine;

public class ControlShow : MonoBehaviour
{
    public ControlDirection controlDirection;

    public void OnControlEvent (ControlDirection cd)
    {
        if (controlDirection == cd)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
}
