/*
 * Holds the result record of one play of a stage. BaseStage keeps a single shared instance, resets
 * it at game start and fills in the start time, the correct answer count and the line entries. The
 * fields are private with SerializeField so Unity serialization includes them, and the properties
 * give code access to them. Two getters compute their value on read instead of returning what was
 * last set.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏结果数据，游戏完成之后将上传以下数据
/// </summary>
[Serializable]
public class GameResultData
{
   
    [SerializeField]
    private string gameStageId;                 //关卡ID
    [SerializeField]
    private float  finishedTime = 0;            //完成时间
    [SerializeField]
    private float  punishmentTime=0;           //惩罚时间
    [SerializeField]
    private int    numberOfClick;              //点击次数
    [SerializeField]
    private int    successClick;               //点击正确次数
    [SerializeField]
    private int    errorClick;                 //点击错误次数
    [SerializeField]
    private float  firstClickTime = 0;          //第一次点击完成时间
    /// <summary>
    /// Whole seconds since the Unix epoch, as set by BaseStage.GameBegin. It is zero until then.
    /// </summary>
    [SerializeField]
    private int    gameStartTime = 0;           //游戏开始时间
    [SerializeField]
    private string resultsSaveTime;             //结果存储的时间（关卡完成时间）
    [SerializeField]
    private string childId;                     //儿童ID  
    [SerializeField]
    private string equipment;
    [SerializeField]
    private int    correctAnswerCount = 0;      //正确答案的个数
    [SerializeField]
    private int optionsNumber;
    /// <summary>
    /// After Reset, BaseStage.GameBegin adds one LineParameters entry per draw-line answer.
    /// </summary>
    [SerializeField]
    private LineParametersInfo lineParametersInfo = new LineParametersInfo();

   /// <summary>
   /// 重置结果信息
   /// </summary>
    public  void Reset()
    {
        // Clears every field except optionsNumber, which keeps its last value. lineParametersInfo
        // gets a new empty object rather than being cleared in place.
        gameStageId = string.Empty;
        finishedTime =0;
        punishmentTime=0;
        numberOfClick = 0;
        successClick=0;
        errorClick = 0;
        firstClickTime = 0;
        gameStartTime = 0;
        resultsSaveTime = string.Empty;
        childId = string.Empty;
        equipment = string.Empty;
        correctAnswerCount = 0;
        lineParametersInfo = new LineParametersInfo();
    }
    /// <summary>
    /// 当前关卡的ID
    /// </summary>
    public string GameStageId
    {
        get
        {
            return gameStageId;
        }
        set
        {
            gameStageId = value;
        }
    }
    /// <summary>
    /// 游戏完成的时间
    /// </summary>
    public float FinishedTime
    {
        get
        {
            // Every read overwrites the field with TimeManager.PassTime, so a value passed to the
            // setter is lost at the next read.
            finishedTime = TimeManager.PassTime;    //暂时的解决方案
            return finishedTime;
        }
        set
        {
            finishedTime = value;
        }
    }
    /// <summary>
    /// 游戏惩罚的时间
    /// </summary>
    public float PunishmentTime
    {
        get
        {
            return punishmentTime;
        }
        set
        {
            punishmentTime = value;
        }
    }
    /// <summary>
    /// 点击所有按键的次数
    /// </summary>
    public int NumberOfClick
    {
        get
        {
            // Recomputed on each read, e.g. 5 right and 2 wrong give 7. The serialized field holds
            // that sum only after this getter has run.
            numberOfClick = successClick + errorClick;   //当前的方法为自动设置而不需要人为操作
            return numberOfClick;
        }
        set
        {
            numberOfClick = value;
        }
    }
    /// <summary>
    /// 点击成功的次数
    /// </summary>
    public int SuccessClick
    {
        get
        {
            return successClick;
        }
        set
        {
            successClick = value;
        }
    }
    public int ErrorClick
    {
        get
        {
            return errorClick;
        }
        set
        {
            errorClick = value;
        }
    }
    public float FirstClickTime
    {
        get
        {
            return firstClickTime;
        }
        set
        {
            firstClickTime = value;
        }
    }
    public int GameStartTime
    {
        get
        {
            return gameStartTime;
        }
        set
        {
            gameStartTime = value;
        }
    }
    public string ResultsSaveTime
    {
        get
        {
            return resultsSaveTime;
        }
        set
        {
            resultsSaveTime = value;
        }
    }

    public string ChildId
    {
        get
        {
            return childId;
        }
        set
        {
            childId = value;
        }
    }
    public string Equipment
    {
        get
        {
            return equipment;
        }
        set
        {
            equipment = value;
        }
    }
    public int CorrectAnswerCount
    {
        get
        {
            return correctAnswerCount;
        }
        set
        {
            correctAnswerCount = value;
        }
    }

    public int OptionsNumber
    {
        get
        {         
            return optionsNumber;
        }

        set
        {
            optionsNumber = value;
        }
    }
    
    public LineParametersInfo LineParametersInfo
    {
        get
        {
            return lineParametersInfo;
        }

        set
        {
            lineParametersInfo = value;
        }
    }
}
