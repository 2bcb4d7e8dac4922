/*
 * Page type that adds nothing to its Page base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LightAnimPage : Page
{
}
