/*
 * Lazily created shared holder for the current parent-center operation type, plus a flag that
 * gates a timer.
 */
using UnityEngine;

public class ParentOperateData {

    #region 属性✮

    public bool BCountTimeCount {
        get { return m_bCountTimeCount; }
        set { m_bCountTimeCount = value; }
    }

    public ParentOperateType CurrentOpeType {
        get { return currentOpeType; }
        set { currentOpeType = value; }
    }
    /// <summary>
    /// Created on first access and kept for the rest of the run; there is no lock around the
    /// creation.
    /// </summary>
    public static ParentOperateData Instance {
        get {
            if (instance == null) {
                instance = new ParentOperateData();
            }
            return instance;
        }
    }

    #endregion

    #region 字段

    private static ParentOperateData instance;
    private bool m_bCountTimeCount;
    private float m_Timer;
    private ParentOperateType currentOpeType;

    #endregion

    /// <summary>
    /// Not a MonoBehaviour, so this advances only when some owner calls it. While BCountTimeCount
    /// is true, m_Timer adds the frame time and drops back to 0 once it reaches 60, so 59.99 plus a
    /// 0.02 frame becomes 60.01 and is reset.
    /// </summary>
    public void UpDate() {
        if (BCountTimeCount) {
            m_Timer += Time.deltaTime;
            if (m_Timer >= 60) {
                m_Timer = 0;
            }
        }
    }
}
