using System;
using UnityEngine.Events;

/// <summary>
/// Progress of a load, from 0 to 1.
/// </summary>
[Serializable]
public class ProgressingEvent : UnityEvent<float>
{

}
