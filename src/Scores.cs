/*
 * Best Survival score, saved to s.s by SaveAndLoad and shown by LevelDescPopup.
 */
using UnityEngine;

[System.Serializable]
public class Scores
{
    public static Scores instance = new Scores();

    public int score;
}
