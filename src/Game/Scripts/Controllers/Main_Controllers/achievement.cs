/*
 * Serializable data for one achievement: its id, reward, unlocked flag and AchievementGoogleName.
 */
using UnityEngine;

[System.Serializable]
public class achievement
{
    public string achievementId;

    public int reward;

    public bool unlocked;

    public string AchievementGoogleName;
}
