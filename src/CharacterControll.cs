/*
 * Moves a character image toward positions sent on a stage-wide event and swaps its texture to
 * match the direction of travel. Init stores the character data, subscribes CharacterMove to
 * BaseStage.EventCharacterAnim, and queues a load for each non-empty image path. OnLoadEnd writes
 * each loaded texture back into the matching slot of CharacterImageList. CharacterMove picks a
 * texture from those slots through GetDirection, then tweens the anchored position linearly over
 * one second. OnDestroy unsubscribes, so the static event does not keep calling a destroyed
 * object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacterControll : MonoBehaviour
{
    public CharacterObject characterObject = new CharacterObject();

    private int IAnimTime;
    private float AnimSpeed;
    private RawImage RawImage_Content;

    private RectTransform rectTrans;

    private Texture characterTex;

    public Texture CharacterTex
    {
        get
        {
            return characterTex;
        }

        set
        {
            characterTex = value;
        }
    }

    /// <summary>
    /// Dead zone in local units: a move must exceed this on an axis before GetDirection picks a
    /// directional texture.
    /// </summary>
    private float offset = 30;     
         
    public void Init(CharacterObject uiObject)
    {
        characterObject = uiObject;

        //动画事件
        BaseStage.EventCharacterAnim.AddListener(CharacterMove);
             
        rectTrans = gameObject.GetComponent<RectTransform>();

        if (!RawImage_Content)
        {
            RawImage_Content = transform.GetChildComponent<RawImage>("RawImage_Content");
        }


        if (uiObject.CharacterImageList.Length > 0)
        {
            
            for(int i=0;i<uiObject.CharacterImageList.Length;i++)
            {
                WwwImage imagw = new WwwImage();
                imagw.SourceUrl = uiObject.CharacterImageList[i].Path;
                if (string.IsNullOrEmpty(imagw.SourceUrl))
                {
                    continue;
                }
                // Any path containing "http", including https URLs, is fetched remotely; every
                // other path is flagged as local data.
                if (!imagw.SourceUrl.Contains("http"))
                {
                    imagw.LocalData = true;
                }
                // Downloads finish in any order; each one fills the slot whose path it was loaded from.
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, imagw, null, null, OnLoadEnd, false);
            }
        }
    }

    /// <summary>
    /// Casts the result to WwwImage, the object type queued in Init.
    /// </summary>
    private void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            WwwImage wi = (WwwImage)arg0;
            if (wi.ImageContent != null)
            {
                // A failed or empty download fills no slot; other images keep their own slots.
                for (int i = 0; i < characterObject.CharacterImageList.Length; i++)
                {
                    // Matching is by path, so two slots that share a path both receive the same
                    // texture.
                    if (characterObject.CharacterImageList[i].Path == wi.SourceUrl)
                    {
                        characterObject.CharacterImageList[i].Tex = wi.ImageContent;
                    }
                }
            }
        }
    }

    public void CharacterMove(Vector2 vEndPos)
    {

        // Direction is measured from the current local position before the tween starts; a null
        // result, from a small move or a slot not yet loaded, keeps the current texture.
        Texture2D texture2d=GetDirection(vEndPos);
        if (texture2d != null)
        {
            RawImage_Content.texture = texture2d;
        }
        
        // Linear easing over one second with snapping off; the returned tween is not stored or
        // chained.
        var move = rectTrans.DOAnchorPos(vEndPos, 1, false).SetEase(Ease.Linear);
              
    }

    private void OnDestroy()
    {
        BaseStage.EventCharacterAnim.RemoveListener(CharacterMove);
    }

    private void AnimationFinsh()
    {
        RawImage_Content.texture = CharacterTex;
    }

    /// <summary>
    /// Example: from local (0,0) to (50,40) the y difference of 40 exceeds 30, so slot 0 is
    /// returned even though the x difference is larger.
    /// </summary>
    Texture2D GetDirection(Vector3 vEndPos)
    {
        // Vertical moves win over horizontal ones: slot 0 is up, 1 down, 2 left, 3 right; moves
        // within 30 units on both axes keep the current texture.
        if (vEndPos.y - transform.localPosition.y > offset)
        {
            // The directional branches index slots 0 to 3, so CharacterImageList needs at least
            // four entries whenever a move exceeds the dead zone.
            return this.characterObject.CharacterImageList[0].Tex;
        }
        if (transform.localPosition.y - vEndPos.y > offset)
        {
            return this.characterObject.CharacterImageList[1].Tex;
        }
        if (transform.localPosition.x - vEndPos.x > offset)
        {
            return this.characterObject.CharacterImageList[2].Tex;
        }
        if ( vEndPos.x - transform.localPosition.x > offset)
        {
            return this.characterObject.CharacterImageList[3].Tex;
        }

        return null;
    }
}
