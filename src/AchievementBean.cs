/*
 * Holds one achievement's serialized settings (id, language key, level cap, per-level thresholds,
 * diamond rewards) plus UI references that serialization skips.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

[System.Serializable]
public class AchievementBean
{
    public int id;
    public string langId;
    public int maxLevel;
    public int[] levelData;
    public int[] diamond;
    [NonSerialized] public TextMeshProUGUI title;
    [NonSerialized] public TextMeshProUGUI DiamondText;
    [NonSerialized] public TextMeshProUGUI RateText;
    [NonSerialized] public Image ForeImage;
    [NonSerialized] public Button button;
}
