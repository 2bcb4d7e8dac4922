/*
 * Advances preloading to the next target in TargetList, resets Index and requests that target's
 * stage list; in training mode 0 or after the last target nothing happens and the preload chain
 * ends.
 */
using UnityEngine;
/// <summary>
/// 预加载候：重新加载下一个规则的资源
/// </summary>
public class LoadNextTargetState : PreLoadBaseState
{
    public LoadNextTargetState(PreLoadSystem manager) : base(manager)
    {
    }

    public override void Handle()
    {
        base.Handle();
        if (StageLoaderData.BPreIndex + 1 < StageLoaderData.TargetList.Count && StageLoaderData.TrainingMode != 0)
        {
            StageLoaderData.BPreIndex++;
            StageLoaderData.Index = 0;
            Transition(PreLoadState.GetSimpleInfoList, false, string.Empty);
        }
    }
}
