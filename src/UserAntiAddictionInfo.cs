/*
 * Holds an id and two limits stored as strings. A missing, non-numeric, zero or negative value
 * reads back as "60" for GameTime and "1" for UnlockTime, and that default is written into the
 * field.
 */
using System;
using UnityEngine;

[Serializable]
public class UserAntiAddictionInfo
{
    [SerializeField]
    private int id;
    [SerializeField]
    private string gameTime;
    [SerializeField]
    private string unlockTime;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string GameTime
    {
        get
        {
            int intResult = -1;
            // TryParse sets intResult to 0 when parsing fails, replacing the -1, so null, "abc"
            // and "0" all take the fallback.
            int.TryParse(gameTime, out intResult);
            if (intResult <= 0)
                gameTime = "60";
            return gameTime; 
        }
        set { gameTime = value; }
    }

    public string UnlockTime
    {
        get
        {
            int intResult = -1;
            int.TryParse(unlockTime, out intResult);
            if (intResult <= 0)
                unlockTime = "1";
            return unlockTime; 
        }
        set { unlockTime = value; }
    }
}
