/*
 * Level detail popup. OnEnable fills the text fields from listedLevel and the saved best result,
 * then slides and fades in. Close reverses that, and Accept copies the level into CurrentLevelInfo
 * and starts a new game. listedLevel must be set before the popup is activated, because OnEnable
 * reads it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelDescPopup : MonoBehaviour
{
    public static LevelDescPopup instance { get; private set; } // Singleton
    [SerializeField]
    private RectTransform popupRT;
    [SerializeField]
    private CanvasGroup thisCG;

    [SerializeField]
    private LevelMenuScript levelMenuScript;

    [SerializeField]
    private Text levelNameText;
    [SerializeField]
    private Text levelDescText;
    [SerializeField]
    private Text levelType;
    private string levelTypeDesc;

    [SerializeField]
    private Text bestScoreText;

    public ListedLevel listedLevel;

    private bool helpTextState;
    private bool firstEnable = true;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {                  
        // The first enable deactivates the popup straight away. Awake has already set instance, so
        // other code can reach the popup while it stays hidden until it is opened.
        if (firstEnable)
        {
            firstEnable = false;
            gameObject.SetActive(false);
            return;
        }

        // Reset first because LoadLevelScore replaces LevelScore.instance only on success. If
        // there is no saved file, a Points level then shows "0 / max" instead of a stale value
        // from another level.
        LevelScore.instance.score = 0;
        bool result = SaveAndLoad.LoadLevelScore(listedLevel.gameObject.name);
        helpTextState = false;
        levelNameText.text = listedLevel.gameObject.name;
        levelDescText.text = listedLevel.desc;
        // Survival shows the global best from Scores rather than a per-level file.
        if (listedLevel.gameObject.name == "Survival")
        {
            bestScoreText.text = Scores.instance.score.ToString();
            levelType.text = "Type: Survival";
            levelTypeDesc = "Survival: The default game mode - Survive to collect as many points as you can";
        }
        else
        {
            switch (listedLevel.type)
            {
                case CurrentLevelInfo.LevelTypes.Points:
                    bestScoreText.text = LevelScore.instance.score.ToString() + " / " + listedLevel.maxAttainableScore;
                    levelType.text = "Type: Points";
                    levelTypeDesc = "Points: Collect as many points as you can before the level ends or you lose";
                    break;
                case CurrentLevelInfo.LevelTypes.Race:
                    if (result)
                    {
                        bestScoreText.text = LevelScore.instance.score.ToString() + "s";
                    }
                    else
                    {
                        bestScoreText.text = "-";
                    }
                    levelType.text = "Type: Race";
                    levelTypeDesc = "Race: Collect Green Cubes to speed up, collect Red Cubes to slow down. Finish the level as fast as you can";
                    break;
                case CurrentLevelInfo.LevelTypes.Dodge:
                    if (result)
                    {
                        // In Dodge a lower score is better, so a saved 0 is shown as FLAWLESS; "-"
                        // means no result has been saved yet.
                        if (LevelScore.instance.score == 0)
                        {
                            bestScoreText.text = "FLAWLESS";
                        }
                        else
                        {
                            bestScoreText.text = LevelScore.instance.score.ToString();
                        }
                    }
                    else
                    {
                        bestScoreText.text = "-";
                    }
                    levelType.text = "Type: Dodge";
                    levelTypeDesc = "Dodge: Avoid everything, try to finish the level with as low a score as you can";
                    break;
                // An unknown type leaves bestScoreText and levelType as the previous opening set
                // them.
                default:
                    levelTypeDesc = "Oops, an error";
                    break;
            }
        }
        // Opening moves the popup to y 60 and Close moves it to y 90, both over 0.3 s.
        popupRT.DOAnchorPosY(60, 0.3f).SetEase(Ease.OutExpo);
        thisCG.DOFade(1, 0.3f).SetEase(Ease.OutExpo);
    }



    public void Close()
    {
        popupRT.DOAnchorPosY(90, 0.3f).SetEase(Ease.OutExpo);
        // Deactivating only after the fade ends means the next SetActive(true) runs OnEnable again
        // and refreshes the contents.
        thisCG.DOFade(0, 0.3f).SetEase(Ease.OutExpo).OnComplete(() => { gameObject.SetActive(false); });
    }

    public void Accept()
    {
        CurrentLevelInfo.instance.levelName = listedLevel.gameObject.name;
        CurrentLevelInfo.instance.type = listedLevel.type;
        CurrentLevelInfo.instance.maxAttainableScore = listedLevel.maxAttainableScore;
        CurrentLevelInfo.instance.hasLeaderboard = listedLevel.hasLeaderboard;
        CurrentLevelInfo.instance.leaderboardID = listedLevel.leaderboardID;

        // CurrentLevelInfo survives scene loads, so it must be filled in before NewGame starts the
        // level.
        GameFadeOut.instance.NewGame();
    }

    public void PressHelp()
    {
        if (!helpTextState)
        {
            levelDescText.text = levelTypeDesc;
        }
        else
        {
            levelDescText.text = listedLevel.desc;
        }
        // OnEnable resets this flag to false, so each opening starts with the level's own
        // description.
        helpTextState = !helpTextState;         
    }
}
