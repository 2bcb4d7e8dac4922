/// <summary>
/// A picture's animation trigger, as AnimationClass.IAnimTriggerEventType holds it. None is the zero
/// value that an unset trigger holds.
/// </summary>
public static class EPictureTiggerEventType
{
    public const AnimTriggerType None = (AnimTriggerType)0;
}
