/*
 * Scores player input against the level's answer data in ThemeData. ChoiceStage handles clicks:
 * each click raised through EventOnChoice reaches Action and is checked with GetAnswer. A match
 * removes answer ids and fires GameClickRight; a miss counts an error, adds punishment time and
 * fires GameClickError. Card-flip coroutines run on objects that have a BG_FanZhuan child and hold
 * bCanClick true while they play, and Action evaluates no click while it is true. DropStage finds
 * the closest answer target whose box holds the dropped object and passes the outcome to
 * OnEndCheck; both stages record the first click time once and end the round early when no answers
 * remain.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChoiceStage : BaseStage
{
    /// <summary>
    /// True while a flip coroutine is running; Action only evaluates a click when this is false, so
    /// it works as a busy flag despite its name.
    /// </summary>
    bool bCanClick;
    /// <summary>
    /// Length of one full flip in seconds; each flip half takes iAnimTime / 2, so with 0.6 each
    /// side turns in 0.3 s.
    /// </summary>
    float iAnimTime=0.6f;
    /// <summary>
    /// Group key of the first card picked in grouped-answer mode, taken from the text before '/' in
    /// its answer id; empty means no group has been started.
    /// </summary>
    string BIsResultTeamStr = string.Empty;
    /// <summary>
    /// Cards picked so far in the current group; cleared when the group is completed or rejected.
    /// </summary>
    List<UIElementObject> transList = new List<UIElementObject>();
    public ChoiceStage() : base()
    {
    }
    public override void Awake()
    {
        base.Awake();
        EventOnChoice.AddListener(this.Action);
    }
    public override void Start()
    {
        base.Start();
        // The LoadStage child is hidden in preview mode only; otherwise it keeps whatever active
        // state it already had.
        tranTestUI = ExtendTools.GetChild(this.transform, "LoadStage");
        if (SceneLogicData.Instance.BIsPreview)
        {
            ExtendTools.SetGameObjectActive(tranTestUI, false);
        }
        // With answer tips on, one toggle is made per expected answer. For example, a result with
        // SelfIsAnswer 1 and AnswerType 2 with three option ids yields 1 + 3 = 4 toggles, while
        // AnswerType 1 yields AnswerNum toggles however many options it lists.
        if (ThemeData.Instance.LevelData.BAnswerTip)
        {
           
            for (int i = 0; i < ThemeData.Instance.LevelData.ResultData.Result.Count; i++)
            {
                if (ThemeData.Instance.LevelData.ResultData.Result[i].SelfIsAnswer==1)
                {
                    CreateToggle();
                }
                if (ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.Count > 0)
                {
                    if (ThemeData.Instance.LevelData.ResultData.Result[i].AnswerType == 1)
                    {
                        for (int j = 0; j < ThemeData.Instance.LevelData.ResultData.Result[i].AnswerNum; j++)
                        {
                            CreateToggle();
                        }
                    } else
                    {
                        for (int j = 0; j < ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.Count; j++)
                        {
                            CreateToggle();
                        }
                    }

                }
            }
        }
        EventAnimTrigger.AddListener(this.ClickRight);
        // Starts idle so the first click is evaluated.
        bCanClick = false;
    }
    public override void Action(UIElementObject uiObject)
    {
        // A click that arrives during a flip is not scored; only the clicked card's content button
        // is switched back on.
        if (!bCanClick)
        {
            BChoiceWin(uiObject);
        }
        else
        {
            uiObject.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
        }

    }
    private void BChoiceWin(UIElementObject uiObject)
    {
        // Only the first click of the level stores its time, as DelayTime minus the current
        // LineTime.
        if (!BaseStage.BFirstChoice)
        {
            BaseStage.BFirstChoice = true;

            BaseStage.GameResultData.FirstClickTime = ThemeData.Instance.LevelData.DelayTime - TimeManager.LineTime;
        }

        // With no answers configured, any click fires GameError and nothing is scored.
        if (ThemeData.Instance.LevelData.ResultData.Result.Count == 0)
        {

            EventAnimTrigger.Invoke(AnimTriggerType.GameError, uiObject);
            return;
        }

        bool bIsSelfAnswer = false;
        // GetAnswer returns the answer ids matched by this object and reports through
        // bIsSelfAnswer whether the object is itself an answer; a null or empty list means a wrong
        // click.
        var resultAnswerIdList = ThemeData.Instance.LevelData.ResultData.GetAnswer(uiObject.ID, out bIsSelfAnswer, ThemeData.Instance.EduMenuData.Sort);
        if (resultAnswerIdList != null && resultAnswerIdList.Count > 0)
        {
            if (ThemeData.Instance.LevelData.ResultData.BIsResultTeam)
            {
                // In grouped mode only the first answer id decides the group: for "A/3" the key is
                // "A", and a later pick with "B/1" counts as a mismatch.
                string[] itemData = resultAnswerIdList[0].Split('/');
                if (string.IsNullOrEmpty(BIsResultTeamStr))
                {
                    BIsResultTeamStr = itemData[0];
                }
                // A pick from a different group rejects the whole current selection, adds
                // CutdownTime to the punishment and shortens the clock by the error count.
                if (BIsResultTeamStr != itemData[0])
                {                  
                    {
                        BaseStage.GameResultData.ErrorClick += 1;
                        if (ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType == AnimSpecialType.FanZhuan)
                        {
                            // In flip mode the wrong card is flipped open and back, and the
                            // coroutine also turns back and clears the cards in transList after
                            // its delay, so transList is not cleared here.
                            StartCoroutine(lianliankanAnimFanZhuan(uiObject, false));
                            BIsResultTeamStr = string.Empty;
                            uiObject.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
                            EventAnimTrigger.Invoke(AnimTriggerType.GameClickError, uiObject);
                            BaseStage.GameResultData.PunishmentTime += ThemeData.Instance.LevelData.CutdownTime;
                            TimeManager.CutDownTime(BaseStage.GameResultData.ErrorClick);
                        }
                        else
                        {
                            // Without flipping, the selection is undone at once: highlights off,
                            // buttons on, list emptied.
                            foreach (var item in transList)
                            {
                                item.ETransform.GetComponent<UIElementObjectController>().SetObjectSelectEffect(false);
                                item.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
                            }
                            transList.Clear();
                            BIsResultTeamStr = string.Empty;
                            uiObject.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
                            EventAnimTrigger.Invoke(AnimTriggerType.GameClickError, uiObject);
                            BaseStage.GameResultData.PunishmentTime += ThemeData.Instance.LevelData.CutdownTime;
                            TimeManager.CutDownTime(BaseStage.GameResultData.ErrorClick);
                        }
                        
                    }
                }
                else
                {
                    transList.Add(uiObject);
                    // CheckAnswerID decides from the picks so far whether the group is complete;
                    // until then the card just stays selected.
                    var result = ThemeData.Instance.LevelData.ResultData.CheckAnswerID(uiObject.ID, transList);
                    if (result)
                    {
                        if (ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType == AnimSpecialType.FanZhuan)
                        {
                            // Every card of the completed group has its answer id removed and
                            // counts as a success; the last card's flip then hides the group after
                            // the delay.
                            foreach (var item in transList)
                            {
                                ThemeData.Instance.LevelData.ResultData.RemoveAnswerID(item.ID, string.Empty); ;
                                BaseStage.GameResultData.SuccessClick += 1;
                                EventAnimTrigger.Invoke(AnimTriggerType.GameClickRight, item);
                            }
                            BIsResultTeamStr = string.Empty;
                            StartCoroutine(AnimFanZhuanLianLianKanSuccess(uiObject));
                        }
                        else
                        {
                            foreach (var item in transList)
                            {
                                ThemeData.Instance.LevelData.ResultData.RemoveAnswerID(item.ID, string.Empty); ;
                                BaseStage.GameResultData.SuccessClick += 1;
                                EventAnimTrigger.Invoke(AnimTriggerType.GameClickRight, item);
                                // Without flipping, group cards are hidden immediately.
                                item.ETransform.gameObject.SetActive(false);
                            }
                            transList.Clear();
                            BIsResultTeamStr = string.Empty;
                        }
                     }
                    else
                    {
                        // An incomplete group keeps the card face up; AnimFanZhuan with true also
                        // disables its button so it cannot be picked twice.
                        StartCoroutine(AnimFanZhuan(uiObject, true));
                        if (ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType != AnimSpecialType.FanZhuan)
                        {
                            foreach (var item in transList)
                            {
                                item.ETransform.GetComponent<UIElementObjectController>().SetObjectSelectEffect(true);
                            }
                        }
                    }
                }
            }
            else
            {
                // Ungrouped answers score on the first correct click; a card that is itself an
                // answer stays visible and clickable, other cards are hidden.
                BaseStage.GameResultData.SuccessClick += 1;
                if (bIsSelfAnswer)
                {
                    uiObject.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
                   
                    ExtendTools.SetGameObjectActive(uiObject.ETransform, true);
                }
                else
                {
                    ExtendTools.SetGameObjectActive(uiObject.ETransform, false);
                }
                StartCoroutine(AnimFanZhuan(uiObject, true));
                // Removing the id shrinks Result, which drives the early-finish check below.
                var isRemove = ThemeData.Instance.LevelData.ResultData.RemoveAnswerID(uiObject.ID, string.Empty);
                BaseStage.EventCharacterAnim.Invoke(uiObject.ETransform.localPosition);
                EventAnimTrigger.Invoke(AnimTriggerType.GameClickRight, uiObject);
            }
        }
        else
        {
            BaseStage.GameResultData.ErrorClick += 1;
            // The false flag makes the flip turn the card back after showing it.
            StartCoroutine(AnimFanZhuan(uiObject, false));
            uiObject.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
            EventAnimTrigger.Invoke(AnimTriggerType.GameClickError, uiObject);
            BaseStage.GameResultData.PunishmentTime += ThemeData.Instance.LevelData.CutdownTime;
            TimeManager.CutDownTime(BaseStage.GameResultData.ErrorClick);
        }

        // When the last answer is removed while time remains, the round ends at once with
        // GameRight and the clock is set to zero.
        if (ThemeData.Instance.LevelData.ResultData.Result.Count == 0 && TimeManager.CurrentTime > 0) //提交答案并且有时间，表示提前提交
        {
            EventAnimTrigger.Invoke(AnimTriggerType.GameRight, uiObject);
            TimeManager.CurrentTime = 0;
        }
    }
    /// <summary>
    /// Flips a card from its back (BG_FanZhuan) to its content: the content is collapsed to zero
    /// width, the back shrinks over 0.3 s, then the content grows over 0.3 s. Objects without a
    /// BG_FanZhuan child are skipped and bCanClick is not touched.
    /// </summary>
    IEnumerator AnimFanZhuan(UIElementObject uiObject, bool bRight)
    {
        if (uiObject.ETransform.Find("BG_FanZhuan") != null)
        {
            bCanClick = true;
            Debug.Log("AnimFanZhuan:"+ bCanClick);
            if (bRight)
            {
                uiObject.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = false;
            }

            var fzTran = uiObject.ETransform.Find("BG_FanZhuan");
            uiObject.ETransform.Find("RawImage_Content").localScale = new Vector3(0, 1, 1);
            Tweener tweener = fzTran.DOScaleX(0, iAnimTime / 2);
            tweener.OnComplete(() =>
            {
                uiObject.ETransform.Find("RawImage_Content").DOScaleX(1, iAnimTime / 2);
            });

            // Input stays blocked for 1.2 s, twice the flip length, so the face is visible before
            // clicks resume.
            yield return new WaitForSeconds(iAnimTime * 2);
            bCanClick = false;
            Debug.Log("AnimFanZhuan:" + bCanClick);
            if (!bRight)
            {
                // For a wrong pick the flip is played in reverse, content shrinking then back
                // growing, and after 0.6 s the content scale is reset to one.
                Tweener tweener1 = uiObject.ETransform.Find("RawImage_Content").DOScaleX(0, iAnimTime / 2);
                tweener1.OnComplete(() =>
                {
                    fzTran.DOScaleX(1, iAnimTime / 2);
                });

                yield return new WaitForSeconds(iAnimTime);
                // The object may be destroyed during the wait, so the transform is checked again
                // before it is used.
                if (uiObject.ETransform != null && uiObject.ETransform.Find("RawImage_Content") != null)
                {
                    uiObject.ETransform.Find("RawImage_Content").localScale = Vector3.one;
                }
            }

        }
    }

    /// <summary>
    /// Turns a face-up card back over without touching bCanClick; used on each card of a rejected
    /// group.
    /// </summary>
    IEnumerator AnimFanZhuanBack(UIElementObject uiObject)
    {
        if (uiObject.ETransform.Find("BG_FanZhuan") != null)
        {
            var fzTran = uiObject.ETransform.Find("BG_FanZhuan");
            Tweener tweener1 = uiObject.ETransform.Find("RawImage_Content").DOScaleX(0, iAnimTime / 2);
            tweener1.OnComplete(() =>
            {
                fzTran.DOScaleX(1, iAnimTime / 2);
            });

            yield return new WaitForSeconds(iAnimTime);
            if (uiObject.ETransform != null && uiObject.ETransform.Find("RawImage_Content") != null)
            {
                uiObject.ETransform.Find("RawImage_Content").localScale = Vector3.one;
            }
        }
    }
    /// <summary>
    /// Shows the mismatched card, then after 1.2 s turns it back and also turns back, unhighlights
    /// and re-enables every card still in transList. Callers pass false, so the reverse flip always
    /// runs.
    /// </summary>
    IEnumerator lianliankanAnimFanZhuan(UIElementObject uiObject,bool bRight)
    {
        if (uiObject.ETransform.Find("BG_FanZhuan") != null)
        {
            bCanClick = true;
            Debug.Log("lianliankanAnimFanZhuan:" + bCanClick);
            var fzTran = uiObject.ETransform.Find("BG_FanZhuan");
            uiObject.ETransform.Find("RawImage_Content").localScale = new Vector3(0, 1, 1);
            Tweener tweener = fzTran.DOScaleX(0, iAnimTime / 2);
            tweener.OnComplete(() =>
            {
                uiObject.ETransform.Find("RawImage_Content").DOScaleX(1, iAnimTime / 2);
            });

            yield return new WaitForSeconds(iAnimTime * 2);
            if (!bRight)
            {
                Tweener tweener1 = uiObject.ETransform.Find("RawImage_Content").DOScaleX(0, iAnimTime / 2);
                tweener1.OnComplete(() =>
                {
                    fzTran.DOScaleX(1, iAnimTime / 2);
                });

                yield return new WaitForSeconds(iAnimTime);
                if (uiObject.ETransform != null && uiObject.ETransform.Find("RawImage_Content") != null)
                {
                    uiObject.ETransform.Find("RawImage_Content").localScale = Vector3.one;
                }
            }
            foreach (var item in transList)
            {
                item.ETransform.GetComponent<UIElementObjectController>().SetObjectSelectEffect(false);
                item.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = true;
                StartCoroutine(AnimFanZhuanBack(item));
            }
            // Clearing here, after the delay, keeps the rejected cards visible during the flip;
            // the flag drops only after the reset.
            transList.Clear();

            bCanClick = false;
            Debug.Log("lianliankanAnimFanZhuan:" + bCanClick);
            yield return null;
        }
    }
    /// <summary>
    /// Shows the last card of a completed group, then after 1.2 s disables and hides every card of
    /// the group and empties the list.
    /// </summary>
    IEnumerator AnimFanZhuanLianLianKanSuccess(UIElementObject uiObject)
    {
        if (uiObject.ETransform.Find("BG_FanZhuan") != null)
        {
            bCanClick = true;
            Debug.Log("AnimFanZhuanLianLianKanSuccess:" + bCanClick);
            var fzTran = uiObject.ETransform.Find("BG_FanZhuan");
            uiObject.ETransform.Find("RawImage_Content").localScale = new Vector3(0, 1, 1);
            Tweener tweener = fzTran.DOScaleX(0, iAnimTime / 2);
            tweener.OnComplete(() =>
            {
                uiObject.ETransform.Find("RawImage_Content").DOScaleX(1, iAnimTime / 2);
            });

            yield return new WaitForSeconds(iAnimTime * 2);
            foreach (var item in transList)
            {
                item.ETransform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = false;
                item.ETransform.gameObject.SetActive(false);
            }
            transList.Clear();
            bCanClick = false;
            Debug.Log("AnimFanZhuanLianLianKanSuccess:" + bCanClick);
        }
    }
}
/// <summary>
/// Scores drag-and-drop placements: a drop is right when the dragged object's position lies inside
/// the box of one of its answer targets.
/// </summary>
public class DropStage : BaseStage
{
    List<UIElementObject> transList = new List<UIElementObject>();
    public DropStage() : base()
    {
    }
    public override void Awake()
    {
        base.Awake();
        EventOnChoice.AddListener(this.Action);

    }
    public override void Start()
    {
        base.Start();
        if (ThemeData.Instance.LevelData.BAnswerTip)
        {
            for (int i = 0; i < ThemeData.Instance.LevelData.ResultData.Result.Count; i++)
            {
                if (ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.Count > 0)
                {
                    if (ThemeData.Instance.LevelData.ResultData.Result[i].AnswerType == 1)
                    {
                        for (int j = 0; j < ThemeData.Instance.LevelData.ResultData.Result[i].AnswerNum; j++)
                        {
                            CreateToggle();
                        }
                    } else
                    {
                        for (int j = 0; j < ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.Count; j++)
                        {
                            CreateToggle();
                        }
                    }

                }
            }
        }
        EventAnimTrigger.AddListener(this.ClickRight);
    }
    public override void Action(UIElementObject uiObject)
    {

        if (!BaseStage.BFirstChoice)
        {
            BaseStage.BFirstChoice = true;

            BaseStage.GameResultData.FirstClickTime = ThemeData.Instance.LevelData.DelayTime - TimeManager.LineTime;
        }


        // Unlike ChoiceStage, an empty answer list here ends the round with GameRight.
        if (ThemeData.Instance.LevelData.ResultData.Result.Count == 0)
        {

            EventAnimTrigger.Invoke(AnimTriggerType.GameRight, uiObject);
            return;
        }
        // Any exception while matching, such as a target without a RawImage_Content texture, is
        // scored as a wrong drop with no target.
        try
        {
            bool bResult = false;
            bool bIsSelfAnswer = false;
            UIElementObject targetObject = new UIElementObject();
            bIsSelfAnswer = false;
            // Starting distance; targets farther than 1980 units from the drop are never chosen
            // even when the box test passes.
            float fLength = 1980;
            var resultAnswerIdList = ThemeData.Instance.LevelData.ResultData.GetAnswer(uiObject.ID, out bIsSelfAnswer, ThemeData.Instance.EduMenuData.Sort);
            if (resultAnswerIdList != null && resultAnswerIdList.Count > 0)
            {
                for (int i = 0; i < resultAnswerIdList.Count; i++)
                {
                    UIElementObject data = new UIElementObject();
                    // For an answer id such as "T1/2" only "T1" is looked up as the target object
                    // id.
                    if (resultAnswerIdList[i].Contains("/"))
                    {
                        string[] strList = resultAnswerIdList[i].Split('/');
                        data = GetResultObject(strList[0]);
                    }
                    else
                    {
                        data = GetResultObject(resultAnswerIdList[i]);
                    }
                    if (data != null)
                    {
                        if (CheckDragIsRight(uiObject, data))
                        {
                            // Among all targets whose box contains the drop, the nearest one wins,
                            // so overlapping boxes resolve to the closest centre.
                            if (fLength > Vector3.Distance(uiObject.LocalPosition.ToVector3(), data.LocalPosition.ToVector3()))
                            {
                                fLength = Vector3.Distance(uiObject.LocalPosition.ToVector3(), data.LocalPosition.ToVector3());
                                bResult = true;
                                targetObject = data;
                            }

                        }
                    }
                }
                if (bResult)
                {
                    OnEndCheck(true, uiObject, targetObject, bIsSelfAnswer);
                }
                else
                {
                    OnEndCheck(false, uiObject, targetObject);
                }
            }
            else
            {
                OnEndCheck(false, uiObject, targetObject);
            }
        }
        catch (Exception)
        {
            OnEndCheck(false, uiObject, null);
        }
    }
    /// <summary>
    /// Builds an axis-aligned box around the target from its content texture size and tests the
    /// drop position against it. With texture width 200, both scales 1 and FCal 0.5, calRate is 2,
    /// targetRify.x is 100 and the box spans ±100 on x.
    /// </summary>
    bool CheckDragIsRight(UIElementObject dragObj, UIElementObject targetObj)
    {
        bool bResult = false;
        var calRate = 1f;//计算与显示的比例如果计算坐标有缩放
        if (dragObj != null && targetObj.FCal > 0)
        {
            // FCal values above 1 are clamped to 1, so calRate never falls below 1 and the box is
            // never shrunk; an FCal of 0 or less leaves it at 1.
            calRate = 1 / (targetObj.FCal > 1 ? 1 : targetObj.FCal);
        }
        Vector3 targetRify = new Vector3(0, 0, 0);
        // texture.width / 2 is integer division, so an odd width of 201 gives 100; Mathf.Abs keeps
        // the extent positive for mirrored (negative) scales.
        targetRify.x = Mathf.Abs(ExtendTools.GetChildComponent<RawImage>(targetObj.ETransform, "RawImage_Content").texture.width / 2 * targetObj.LocalScale.X * targetObj.ColliderScale.X);
        targetRify.y = Mathf.Abs(ExtendTools.GetChildComponent<RawImage>(targetObj.ETransform, "RawImage_Content").texture.height / 2 * targetObj.LocalScale.Y * targetObj.ColliderScale.Y);
        Vector3 targetMinPos = targetObj.LocalPosition.ToVector3() - targetRify * calRate * 0.5f;
        Vector3 targetMaxPos = targetObj.LocalPosition.ToVector3() + targetRify * calRate * 0.5f;
        bResult = IsInside(targetMinPos, targetMaxPos, dragObj.LocalPosition.ToVector3());
        return bResult;
    }

    bool IsInside(Vector3 minPoint, Vector3 maxPoint, Vector3 point)
    {
        // Both bounds are inclusive, so a drop exactly on the edge counts; z is ignored.
        return (maxPoint.y >= point.y && point.y >= minPoint.y) && (maxPoint.x >= point.x && point.x >= minPoint.x);
    }
    /// <summary>
    /// Returns the first object in EduObjectList with this id, or null when none matches.
    /// </summary>
    UIElementObject GetResultObject(string id)
    {
        for (int i = 0; i < ThemeData.Instance.ThemeResources.EduObjectList.Count; i++)
        {
            if (ThemeData.Instance.ThemeResources.EduObjectList[i].ID == id)
            {
                return ThemeData.Instance.ThemeResources.EduObjectList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Applies the outcome of a drop; bShow carries GetAnswer's self-answer flag and reveals the
    /// target.
    /// </summary>
    void OnEndCheck(bool bRight, UIElementObject uiObject, UIElementObject targetUIObject, bool bShow = false)
    {
        if (bRight)
        {
            if (targetUIObject != null)
            {
                // The pair of dragged and target ids is removed so the same target cannot be
                // scored again for this object.
                ThemeData.Instance.LevelData.ResultData.RemoveAnswerID(uiObject.ID, targetUIObject.ID); ;
            }
            else
            {
                ThemeData.Instance.LevelData.ResultData.RemoveAnswerID(uiObject.ID, string.Empty); ;
            }
            BaseStage.GameResultData.SuccessClick += 1;
            EventAnimTrigger.Invoke(AnimTriggerType.GameClickRight, uiObject);
            // The dragged object's content is hidden after a right drop.
            ExtendTools.GetChild(uiObject.ETransform, "RawImage_Content").gameObject.SetActive(false);
            if (bShow)
            {
                // The target's content is given full colour and the target is activated.
                ExtendTools.GetChildComponent<RawImage>(targetUIObject.ETransform, "RawImage_Content").color = new Color(255, 255, 255, 255);
                ExtendTools.SetGameObjectActive(targetUIObject.ETransform, true);
            }
            // The target plays its own animation only when it is enabled for the GameClickRight
            // trigger.
            if (targetUIObject.BEnaleAnim && targetUIObject.AnimationClass.IAnimTriggerEventType == AnimTriggerType.GameClickRight)
            {
                targetUIObject.ETransform.gameObject.GetComponent<EduObjectControll>().UIAnimationTrigger(AnimTriggerType.GameClickRight, targetUIObject);
            }
        }
        else
        {
            // A wrong drop adds an error, CutdownTime of punishment and a clock cut based on the
            // error count.
            BaseStage.GameResultData.ErrorClick += 1;
            EventAnimTrigger.Invoke(AnimTriggerType.GameClickError, uiObject);
            BaseStage.GameResultData.PunishmentTime += ThemeData.Instance.LevelData.CutdownTime;
            TimeManager.CutDownTime(BaseStage.GameResultData.ErrorClick);
        }
        if (ThemeData.Instance.LevelData.ResultData.Result.Count == 0 && TimeManager.CurrentTime > 0) //提交答案并且有时间，表示提前提交
        {
            EventAnimTrigger.Invoke(AnimTriggerType.GameRight, uiObject);
            TimeManager.CurrentTime = 0;
        }
    }
}
