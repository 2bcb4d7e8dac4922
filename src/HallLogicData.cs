/*
 * Keeps hall-wide flags and a pair of head textures in one shared instance. The first read of
 * Instance builds it. Assigning Instance replaces it, and assigning null makes the next read build
 * a fresh one.
 */
using UnityEngine;

public class HallLogicData {

	private static HallLogicData instance;

	private bool isEnterLogin;

	public  bool IsEnterLogin
	{
		get
		{
			return isEnterLogin;
		}
		set
		{
			isEnterLogin = value;
		}
	}

	private bool isLogOff;

	public bool IsLogOff
	{
		get 
		{
			return isLogOff;
		}
		set 
		{
			isLogOff = value;
		}
	}

	private int bFirstLogon;

	public int BFirstLogon
	{
		set
		{
			bFirstLogon = value;
		}
		get
		{
			return bFirstLogon;
		}
	}

	/// <summary>
	/// A two-slot array whose entries stay null until textures are stored in them.
	/// </summary>
	private Texture2D[] headTex = new Texture2D[2];

	public Texture2D[] HeadTex
	{
		get
		{
			return headTex;
		}
		set
		{
			headTex = value;
		}
	}


	public static HallLogicData Instance {
		get {
			
			if (instance==null)
			{
				instance=new HallLogicData();
			}
			return instance;
		}
		set {
			instance = value;
		}
	}
}
