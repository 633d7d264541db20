/*
 * One level's best result, loaded and saved per level name by SaveAndLoad.
 */
using UnityEngine;

[System.Serializable]
public class LevelScore
{
    public static LevelScore instance = new LevelScore();

    public float score;
}
