/*
 * A level stage where the player draws strokes to match answer lines. Start resets the strokes,
 * begins the first one, and adds one LineParameters record for each expected answer. Each choice
 * event runs Action, which compares the drawn points in LineManager.PosList with each answer's
 * ordered PointPos, within a tolerance. Every answer that matches is removed from ThemeData's
 * result list, and the level is won when that list is empty and time is left. Answers marked
 * BYiBiHua can be finished over several strokes, with the progress kept between calls in
 * lineIndex, posListIndex and endPos.
 */
using UnityEngine;

public class LineStage : BaseStage
{
    /// <summary>
    /// Index into LineParametersList; it moves forward by one for each finished answer.
    /// </summary>
    int resultLineIndex = 0;
    /// <summary>
    /// Base match tolerance in world units. It is multiplied by an answer's FCal when FCal is
    /// positive, so FCal 2 gives 6.
    /// </summary>
    float offset = 3;
    /// <summary>
    /// Result index of an answer that is partly done, or -1 if there is none.
    /// </summary>
    int lineIndex = -1;
    /// <summary>
    /// Number of the partial answer's points already matched, or -1.
    /// </summary>
    int posListIndex = -1;
    /// <summary>
    /// Last snapped end point of the partial answer; (5000, 5000) means no end point is saved.
    /// </summary>
    Vector3 endPos = new Vector3(5000, 5000);
    public override void Awake()
    {
        base.Awake();
        EventOnChoice.AddListener(Action);
    }

    public override void GameOver(float time)
    {
        base.GameOver(time);
        LineManager.Instance.ClearLine();
    }

    public override void Start()
    {
        base.Start();
        //清空过去数据
        LineManager.Instance.ClearLine();
        //创建线段
        LineManager.Instance.BuildLine();
        //如果答案没有线，则显示
        if (ThemeData.Instance.LevelData.BAnswerTip)
        {
            for (int i = 0; i < ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count; i++)
            {
                CreateToggle();
            }
        }
        EventAnimTrigger.AddListener(ClickRight);
        // One record per answer keeps resultLineIndex in range until every answer is done.
        for (int i = 0; i < ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count; i++)
        {
            LineParameters lineParameters = new LineParameters();
            GameResultData.LineParametersInfo.LineParametersList.Add(lineParameters);
        }
    }

    public override void Action(UIElementObject uiObject)
    {
        if (!BFirstChoice)
        {
            BFirstChoice = true;
            // Records the first-click time as DelayTime minus the LineTime still left on the
            // countdown.
            GameResultData.FirstClickTime = ThemeData.Instance.LevelData.DelayTime - TimeManager.LineTime;
        }
        // With no answers left, any stroke counts as an error.
        if (ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count == 0)
        {
            EventAnimTrigger.Invoke(AnimTriggerType.GameError, uiObject);
            return;
        }
        int index = 0;
        int index1 = 0;
        bool bRight = false;
        // When Sort is 0, any remaining answer can be matched; otherwise only the first one.
        if (ThemeData.Instance.EduMenuData.Sort == 0)
        {
            for (int i = 0; i < ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count; i++)
            {
                index = 0;
                index1 = 0;
                float offsetCal = 1f;
                if (ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].FCal > 0)
                {
                    offsetCal = ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].FCal;
                }
                if (!ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].BYiBiHua)
                {
                    // Points are matched in order: each answer point is searched from index1, the
                    // drawn point of the last match, onward. The search starts at index1 itself,
                    // so one drawn point can satisfy two answer points in a row. Example: answer
                    // A, B, C near drawn points 2, 5 and 8 gives index 3. A point that is not
                    // found leaves index1 unchanged and is not counted.
                    foreach (var pos in ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos)
                    {
                        for (int p = index1; p < LineManager.Instance.PosList.Count; p++)
                        {
                            if (Vector3.Distance(pos.ToVector3(), LineManager.Instance.PosList[p]) <= offset * offsetCal)
                            {
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].CorrectPointCount += 1;
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].StartPointStatus = 1;
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].TotalPointCount = ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos.Count;
                                index1 = p;
                                index += 1;
                                break;
                            }
                        }
                    }
                    // Breaking right after RemoveAt stops the loop from reading entries that
                    // shifted down. Lowering lineIndex keeps a saved partial answer pointing at
                    // the same entry.
                    if (index == ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos.Count)
                    {
                        bRight = true;
                        ThemeData.Instance.LevelData.ResultDrawLineData.Result.RemoveAt(i);
                        if (lineIndex > i) lineIndex--;
                        this.resultLineIndex++;
                        BSuccessLine(true);
                        break;
                    }
                    else if (i == ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count - 1)
                    {
                        GameResultData.ErrorClick += 1;
                    }
                }
                else
                {
                    // ErrorClick goes up for every stroke against a BYiBiHua answer, whether or
                    // not it matches.
                    GameResultData.ErrorClick += 1;
                    // A partial answer in progress takes over the loop, and matching resumes at
                    // its next unmatched point.
                    if (lineIndex != -1)
                    {
                        i = lineIndex;
                    }
                    if (posListIndex != -1)
                    {
                        index = posListIndex;
                    }
                    bool bOut = false;
                    // Unlike the path above, matching stops at the first answer point with no
                    // nearby drawn point, so only an unbroken run is counted.
                    for (int j = index; j < ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos.Count; j++)
                    {
                        for (int k = index1; k < LineManager.Instance.PosList.Count; k++)
                        {
                            bOut = false;
                            if (Vector3.Distance(ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos[j].ToVector3(), LineManager.Instance.PosList[k]) <= offset * offsetCal)
                            {
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].CorrectPointCount += 1;
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].StartPointStatus = 1;
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].TotalPointCount = ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos.Count;
                                index1 = k;
                                index += 1;
                                bOut = true;
                                break;
                            }
                        }
                        if(!bOut)
                            break;
                    }
                    if (index == ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos.Count)
                    {
                        bRight = true;
                        ThemeData.Instance.LevelData.ResultDrawLineData.Result.RemoveAt(i);
                        // Finishing the answer clears all three saved values for the next
                        // multi-stroke answer.
                        lineIndex = -1;
                        posListIndex = -1;
                        endPos = new Vector3(5000, 5000);
                        BSuccessLine(true);
                        this.resultLineIndex++;
                        break;
                    }
                    else if (index < ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos.Count && index > Mathf.Max(posListIndex, 0))
                    {
                        bRight = true;
                        LineManager.Instance.PosList[index1] = ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos[index - 1].ToVector3();
                        if (endPos != new Vector3(5000, 5000))
                        {
                            LineManager.Instance.PosList[0] = endPos;
                        }
                        else
                        {
                            LineManager.Instance.PosList[0] = ThemeData.Instance.LevelData.ResultDrawLineData.Result[i].PointPos[0].ToVector3();
                        }
                        endPos = LineManager.Instance.PosList[index1];
                        LineManager.Instance.CutWrongSegment(index1);
                        if (bRight)
                        {
                            lineIndex = i;
                            posListIndex = index;
                            BSuccessLine(true, true);
                        }
                        break;

                    }
                    else if (lineIndex != -1)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            index = 0;
            index1 = 0;
            float offsetCal = 1f;
            if (ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].FCal > 0)
            {
                offsetCal = ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].FCal;
            }
            if (!ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].BYiBiHua)
            {
                foreach (var pos in ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos)
                {
                    for (int p = index1; p < LineManager.Instance.PosList.Count; p++)
                    {
                        if (Vector3.Distance(pos.ToVector3(), LineManager.Instance.PosList[p]) <= offset * offsetCal)
                        {
                            GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].StartPointStatus = 1;
                            GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].TotalPointCount = ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos.Count;
                            GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].CorrectPointCount += 1;
                            index1 = p;
                            index += 1;
                            break;
                        }
                    }
                }

                if (index == ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos.Count)
                {
                    bRight = true;
                    ThemeData.Instance.LevelData.ResultDrawLineData.Result.RemoveAt(0);
                    BSuccessLine(true);
                    this.resultLineIndex++;
                }
                else
                {
                    GameResultData.ErrorClick += 1;
                }
            }
            else
            {
                GameResultData.ErrorClick += 1;

                if (posListIndex != -1)
                {
                    index = posListIndex;
                }
                // When continuing a partial answer, the stroke must begin within 5 units of the
                // saved end point. Otherwise it is judged wrong without any matching.
                if (lineIndex != -1 && !BGetTouch())
                {
                    bRight = false;
                }
                else
                {
                    bool bOut = false;
                    for (int j = index; j < ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos.Count; j++)
                    {

                        for (int k = index1; k < LineManager.Instance.PosList.Count; k++)
                        {
                            bOut = false;
                            if (Vector3.Distance(ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos[j].ToVector3(), LineManager.Instance.PosList[k]) <= offset * offsetCal)
                            {
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].StartPointStatus = 1;
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].TotalPointCount = ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos.Count;
                                GameResultData.LineParametersInfo.LineParametersList[resultLineIndex].CorrectPointCount += 1;
                                index1 = k;
                                index += 1;
                                bOut = true;
                                break;
                            }
                        }
                        if (!bOut)
                            break;
                    }
                    if (index == ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos.Count)
                    {
                        bRight = true;
                        ThemeData.Instance.LevelData.ResultDrawLineData.Result.RemoveAt(0);
                        lineIndex = -1;
                        posListIndex = -1;
                        endPos = new Vector3(5000, 5000);
                        BSuccessLine(true);
                        this.resultLineIndex++;
                    }
                    else if (index < ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos.Count && index > Mathf.Max(posListIndex, 0))
                    {
                        bRight = true;
                        LineManager.Instance.PosList[index1] = ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].PointPos[index - 1].ToVector3();
                        // Unlike the Sort 0 path, PosList[0] is left as drawn when no end point is
                        // saved.
                        if (endPos != new Vector3(5000, 5000))
                        {
                            LineManager.Instance.PosList[0] = endPos;
                        }
                        endPos = LineManager.Instance.PosList[index1];
                        LineManager.Instance.CutWrongSegment(index1);
                        if (bRight)
                        {
                            lineIndex = 0;
                            posListIndex = index;
                            BSuccessLine(true, true);
                        }
                    }
                }
            }
        }
        // A stroke that failed loses its line after three seconds and costs time, through
        // BSuccessLine.
        if (!bRight)
        {
            BSuccessLine(false);
        }
        //回答正确
        if (ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count == 0 && TimeManager.CurrentTime > 0.0f)
        {
            GameResultData.SuccessClick += 1;
            EventAnimTrigger.Invoke(AnimTriggerType.GameRight, uiObject);
            TimeManager.CurrentTime = 0f;
        }
    }

    //线连接正确之后触发的事情
    void BSuccessLine(bool bSuccess, bool bLines = false)
    {
        // bLines is true for partial progress; it keeps the line coloured but holds back the
        // GameClickRight event.
        if (bSuccess)
        {
            LineManager.Instance.LineCorrect(bLines);
            if (!bLines)
                EventAnimTrigger.Invoke(AnimTriggerType.GameClickRight, null);
        }
        else
        {
            StartCoroutine(LineManager.Instance.RemoveCurrentLine());
            EventAnimTrigger.Invoke(AnimTriggerType.GameClickError, null);
            // The error path adds CutdownTime to the penalty total. It then passes the running
            // ErrorClick count to CutDownTime, which ends the game once MaxErrorTime is reached.
            GameResultData.PunishmentTime += ThemeData.Instance.LevelData.CutdownTime;
            TimeManager.CutDownTime(GameResultData.ErrorClick);
        }
    }

    /// <summary>
    /// Checks up to the first three drawn points against endPos with a 5-unit radius; a stroke of
    /// two points checks only points 0 and 1.
    /// </summary>
    bool BGetTouch()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i >= LineManager.Instance.PosList.Count)
                break;
            if (Vector3.Distance(LineManager.Instance.PosList[i], endPos) <= 5f)
                return true;
        }
        return false;
    }

}
