/*
 * When started, sets the animation settings in ThemeData.Instance's level data to special effect
 * type FanZhuan; Update does nothing.
 */
using UnityEngine;

public class AnimationItem : MonoBehaviour
{
    void Start()
    {
        
        ThemeData.Instance.LevelData.AnimationClass.UiAnimationType = UIAnimationType.AnimSpecialEffect;
        ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType = AnimSpecialType.FanZhuan;
    }

    void Update()
    {
    }
}
