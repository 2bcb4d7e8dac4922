/*
 * Selection handle for walls that plays the wall animation.
 */
using DG.Tweening;
using UnityEngine;

public class WallHandle : NormalHandle {

    public override void Start() {
        base.Start();
    }
    public override void Display(bool state) {
        base.Display(state);
    }
    public override void PlayAnim() {
        GetComponent<Animation>().Play("SelectWallAnim");
    }
    


}
