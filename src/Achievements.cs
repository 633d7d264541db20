/*
 * Persistent achievement state, saved to and loaded from JSON by SaveAndLoad: a running point
 * total and one unlock flag per achievement.
 */
using UnityEngine;

[System.Serializable]
public class Achievements
{
    public static Achievements instance = new Achievements();

    public int totalPointsCollected;

    public bool CollectorUnlocked;
    public bool apmUnlocked;
    public bool gatekeeperUnlocked;
    public bool scoremongerUnlocked;
    public bool scoreWhatScoreUnlocked;
}
