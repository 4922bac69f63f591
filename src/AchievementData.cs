/*
 * Serializable wrapper that groups achievement entries into one list field.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementData
{
    public List<AchievementBean> achievementList;
}
