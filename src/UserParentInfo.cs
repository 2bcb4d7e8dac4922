/*
 * Declares an empty serializable class and one that holds a single integer score.
 */
using System;
using UnityEngine;


[Serializable] public class UserParentInfo
{
}

[Serializable] public class StageScoreInfo
{
    [SerializeField]
    int score;

    public int Score
    {
        get { return score; }
        set { score = value; }
    }
}
