/*
 * Holds the chosen level's settings across scene loads. LevelDescPopup.Accept fills it in, and
 * level scenes read type, for example AdjustUIMode and BackgroundColour.
 */
using UnityEngine;

public class CurrentLevelInfo : MonoBehaviour
{
    public static CurrentLevelInfo instance { get; private set; } // Singleton

    public enum LevelTypes
    {
        Points,
        Race,
        Dodge
    };


    public string levelName = "Survival";
    public int maxAttainableScore = 0;
    public MoveCamera moveCamera;

    public bool hasLeaderboard;
    public string leaderboardID;


    public LevelTypes type;


    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
}
