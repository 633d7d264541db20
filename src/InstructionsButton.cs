/*
 * Fills in and opens the instructions panel for the current level. Start writes the mode name,
 * description and example for Points, Race and Dodge levels, and leaves everything as authored for
 * the Survival level. Press then shows either the separate survival panel or the filled mode
 * panel, so Start must have run before the first press for the mode text to be right.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsButton : MonoBehaviour
{

    [SerializeField]
    private GameObject survivalInstructions;
    [SerializeField]
    private GameObject modeInstructionsUI;

    [SerializeField]
    private Text type;
    [SerializeField]
    private Text desc;
    [SerializeField]
    private Image example;

    [SerializeField]
    private GameObject raceExamples;

    [SerializeField]
    private Sprite negativeCube;
    [SerializeField]
    private Sprite pointsCube;

    [SerializeField]
    private Text exampleText;

    void Start()
    {
        // Survival uses its own panel, so none of the mode fields are touched.
        if(CurrentLevelInfo.instance.levelName == "Survival"){
            return;
        }

        // A level type with no case here leaves the text, sprite and example objects as authored
        // in the editor.
        switch(CurrentLevelInfo.instance.type){
            case CurrentLevelInfo.LevelTypes.Points:
                type.text = "Points";
                desc.text = "Collect as many points as you can before the level ends or you lose";
                exampleText.text = "COLLECT";
                example.sprite = pointsCube;
                example.gameObject.SetActive(true);
                break;
            case CurrentLevelInfo.LevelTypes.Race:
                type.text = "Race";
                desc.text = "Collect Green Cubes to speed up, collect Red Cubes to slow down. You will lose speed every second. Finish the level as fast as you can.";
                // Race shows its own group of examples instead of the single example image and its
                // caption.
                raceExamples.SetActive(true);
                break;
            case CurrentLevelInfo.LevelTypes.Dodge:
                type.text = "Dodge";
                desc.text = "Avoid everything, try to finish the level with as low a score as you can";
                exampleText.text = "AVOID";
                example.sprite = negativeCube;
                example.gameObject.SetActive(true);
                break;
        }
    }

    public void Press(){
        // This is the same level name check as in Start, so the panel chosen here matches the one
        // that was filled.
        if(CurrentLevelInfo.instance.levelName == "Survival"){
            survivalInstructions.SetActive(true);
        }
        else{
            modeInstructionsUI.SetActive(true);
        }
    }

}
