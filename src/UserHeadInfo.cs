/*
 * Serializable record of a user's head image URL, id, nickname and three integer counts: gold,
 * medal and currency.
 */
using UnityEngine;

[System.Serializable]
public class UserHeadInfo
{
    [SerializeField]
    public string headUrl;
    [SerializeField]
    public string userId;
    [SerializeField]
    public string nickName;
    [SerializeField]
    public int gold;
    [SerializeField]
    public int medal;
    [SerializeField]
    public int currency;
}
