/*
 * Keeps one scene-wide instance that routes movement, rotation, follow and camera commands to
 * whichever ICharacter is active: the God camera rig or the Human first-person controller. Awake
 * stores the instance and Start makes god current, so the static members need both to have run
 * before use. SwitchCharacter shows one character's objects, hides the other's, hands the active
 * camera to the selection system and re-applies the stored follow state to the new character.
 * Setting CharacterType raises the static onCharacterChanged event.
 */
using UnityEngine;
using UnityEngine.Events;

public enum CharacterType
{
    God,
    Human
}

public class CharacterControl : MonoBehaviour
{
    //人物控制
    public static CharacterControl instance;
    public GameObject workArea;

    [SerializeField]
    private Human human;

    [SerializeField]
    private God god;

    [SerializeField]
    private CharacterType characterType;

    /// <summary>
    /// Receives every static call below; it starts as god and is only swapped by SelectCharacter.
    /// </summary>
    private ICharacter currentCharacter;

    [SerializeField]
    private Transform followTarget;

    /// <summary>
    /// Kept in step with followTarget by FollowTarget: Free when the target is null, Following
    /// otherwise.
    /// </summary>
    [SerializeField]
    private CharacterState characterState;

    public static Camera WorkCamera
    {
        get { return instance.currentCharacter.GetCamera(); }
    }

    public static Transform DistanceRoot
    {
        get { return instance.currentCharacter.GetDistanceRoot(); }
    }

    public CharacterType CharacterType
    {
        get { return characterType; }
        set
        {
            characterType = value;
            // Raised on every assignment, including one that repeats the current value.
            onCharacterChanged.Invoke(characterType);
        }
    }

    public static CharacterChanged onCharacterChanged = new CharacterChanged();

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        currentCharacter = god;
    }

    #region 静态函数

    /// <summary>
    /// 切换人物模式
    /// </summary>
    public static void SwitchCharacter(CharacterType ct)
    {
        instance.SelectCharacter(ct);
        // Hands the stored follow state to the newly selected character: if the God rig was
        // following a target T, switching to Human parents the Human controller under T instead.
        if (instance.characterState == CharacterState.Following)
            FollowTarget(instance.followTarget);
        else
            FollowTarget(null);
    }

    /// <summary>
    /// 设置控制对象模式
    /// </summary>
    /// <param name="ct"></param>
    void SelectCharacter(CharacterType ct)
    {
        CharacterType = ct;
        if (CharacterType == CharacterType.Human)
        {
            currentCharacter = human;
            god.gameObject.SetActive(false);
            // Each switch into Human puts the camera back at 0.8 units above the controller's
            // origin.
            human.GetCamera().transform.localPosition = new Vector3(0, 0.8f, 0);
            human.gameObject.SetActive(true);
            human.gameObject.GetComponent<Human>().TouchControlObj.SetActive(true);
            workArea.SetActive(false);
        }
        else
        {
            currentCharacter = god;
            human.gameObject.SetActive(false);
            human.gameObject.GetComponent<Human>().TouchControlObj.SetActive(false);
            workArea.SetActive(true);
            god.gameObject.SetActive(true);
        }

        // The selection system is given the camera of whichever character is now active.
        SelectObjectSingleton.CurrentSelectControl.EnabledCamera = currentCharacter.GetCamera();
    }

    /// <summary>
    /// 跟随目标，传null为不跟随
    /// </summary>
    public static void FollowTarget(Transform target)
    {
        // Passing null releases the current character and records Free.
        instance.characterState = target == null ? CharacterState.Free : CharacterState.Following;
        instance.followTarget = target;
        instance.currentCharacter.FollowTarget(target);
    }

    /// <summary>
    /// 移动人物的位置
    /// </summary>
    public static void TransformToTarget(Vector3 tga)
    {
        instance.currentCharacter.TransformToTarget(tga);
    }

    /// <summary>
    /// 人物朝向目标位置（影视通人物只能y轴旋转,人看某个目标）
    /// </summary>
    public static void LookTarget(Transform target)
    {
        instance.currentCharacter.LookTarget(target);
    }

    /// <summary>
    /// 局部xyz三维平移
    /// </summary>
    public static void Translate(Vector3 dir)
    {
        instance.currentCharacter.Translate(dir);
    }

    /// <summary>
    /// 绕坐标轴旋转
    /// </summary>
    /// <param name="dir"></param>
    public static void Rotate(Vector2 dir)
    {
        instance.currentCharacter.Rotate(dir);
    }

    /// <summary>
    /// 相机看向目标
    /// </summary>
    public static void CameraLookAtTarget(Transform target)
    {
        instance.currentCharacter.CameraLookAtTarget(target);
    }
    public static void CameraLookAtTarget(Vector3 target)
    {
        instance.currentCharacter.CameraLookAtTarget(target);
    }
    /// <summary>
    /// 切换到绘制机器人状态
    /// </summary>
    public static void TransformToRobot(Transform robotCamPos, Transform camTarPos)
    {
        // God mode is forced first because the call goes to currentCharacter, and Human's
        // TransformToRobot does nothing.
        SwitchCharacter(CharacterType.God);
        instance.currentCharacter.TransformToRobot(robotCamPos, camTarPos);
    }
    #endregion
}

public class CharacterChanged : UnityEvent<CharacterType> { }
