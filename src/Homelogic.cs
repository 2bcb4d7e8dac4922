/*
 * Empty component; HomeUI.Start fetches it from its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Homelogic : MonoBehaviour
{

}
