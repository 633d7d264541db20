/*
 * At start, switches on the score panel that matches CurrentLevelInfo.instance.type. It also
 * points ScoreKeeper.instance.scoreText at that panel's Text, so score updates land on the visible
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustUIMode : MonoBehaviour
{
    [SerializeField]
    private GameObject pointsUI;
    [SerializeField]
    private Text pointsText;

    [SerializeField]
    private GameObject raceUI;
    [SerializeField]
    private Text raceText;

    [SerializeField]
    private GameObject dodgeUI;
    [SerializeField]
    private Text dodgeText;

    void Start()
    {
        // Relies on CurrentLevelInfo.instance and ScoreKeeper.instance already being set, which
        // their Awake methods do before any Start runs.
        switch (CurrentLevelInfo.instance.type)
        {
            case CurrentLevelInfo.LevelTypes.Points:
                ScoreKeeper.instance.scoreText = pointsText;                
                pointsUI.SetActive(true);
                break;
            case CurrentLevelInfo.LevelTypes.Race:
                ScoreKeeper.instance.scoreText = raceText;
                raceUI.SetActive(true);
                break;
            case CurrentLevelInfo.LevelTypes.Dodge:
                ScoreKeeper.instance.scoreText = dodgeText;
                dodgeUI.SetActive(true);
                break;
            // Any type outside the three named values falls back to the Points panel.
            default:
                ScoreKeeper.instance.scoreText = pointsText;
                pointsUI.SetActive(true);
                break;
        }
    }
}
