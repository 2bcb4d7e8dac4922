/*
 * Holds a line's drawing settings: three EColor values and a thickness, each behind a pass-through
 * property.
 */
using System;
using UnityEngine;


[Serializable]
public class LineInfo
{

    /// <summary>
    /// Each colour starts as a new EColor, so its getter does not return null unless a setter
    /// stores null.
    /// </summary>
    [SerializeField] private EColor lineNormolcolor = new EColor();

    [SerializeField] private EColor lineErrorcolor = new EColor();

    [SerializeField] private EColor lineRightcolor = new EColor();
    /// <summary>
    /// Defaults to 2; nothing here bounds it, so zero or negative values pass through.
    /// </summary>
    [SerializeField] private int lineSize = 2;

    public EColor LineNormolcolor
    {
        get { return lineNormolcolor; }
        set { lineNormolcolor = value; }
    }

    public EColor LineErrorcolor
    {
        get { return lineErrorcolor; }
        set { lineErrorcolor = value; }
    }

    public EColor LineRightcolor
    {
        get { return lineRightcolor; }
        set { lineRightcolor = value; }
    }
	public int LineSize
	{
		get
		{
			return lineSize;
		}
		set
		{
			lineSize = value;
		}
	}
}
