/*
 * Serializable UnityEvent subclass whose listeners receive a ControlDirection argument.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class ControlTriggerEvent : UnityEvent<ControlDirection>
{
};
