/*
 * UnityEvent type that passes a UIAnimState to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIAnimEvent : UnityEvent<UIAnimState>
{
}
