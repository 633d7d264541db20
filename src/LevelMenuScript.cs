/*
 * Level list paged five entries at a time. Entries slide to x 0 to show, to x -540 when leaving by
 * Next and to x 540 when leaving by Prev, staggered 0.05 s apart. currentIteration counts the
 * entries slid in so far and marks where the shown page ends. The page buttons are disabled while
 * a page animates and re-enabled from that count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelMenuScript : MonoBehaviour
{
    [SerializeField]
    private RectTransform[] levelList;

    [SerializeField]
    [Space]
    private GameOverMenuScript gameOverMenuScript;

    [SerializeField]
    private CanvasGroup backgroundOverlay;

    [SerializeField]
    private Button prevButton;
    [SerializeField]
    private Button nextButton;

    /// <summary>
    /// Filled in Awake, which Unity runs before the first OnEnable; BackButton puts every entry
    /// back at these positions.
    /// </summary>
    private List<Vector2> challengeListOriginalPositions = new List<Vector2>();

    /// <summary>
    /// When set, opening skips the overlay fade and banner ad, and BackButton returns to the game
    /// over menu.
    /// </summary>
    [HideInInspector]
    public bool gameOverMenuNav;

    private int currentIteration;
    private bool changingPages;

    void OnEnable()
    {
        prevButton.interactable = false;
        nextButton.interactable = true;

        currentIteration = 0;
        // When bool is set from GameOverScreen, skip backgroundoverlay fadein        
        StartCoroutine(MenuSetup());
    }

    void Awake()
    {
        for (int i = 0; i < levelList.Length; i++)
        {
            challengeListOriginalPositions.Add(levelList[i].anchoredPosition);
        }
    }

    IEnumerator MenuSetup()
    {
        if (!gameOverMenuNav) // When bool is set from GameOverScreen, skip backgroundoverlay fadein  
        {
            backgroundOverlay.gameObject.SetActive(true);
            backgroundOverlay.DOFade(0.4f, 1f).SetEase(Ease.OutExpo);
            if (GSettings.instance.showAds)
            {
                AdLoader.instance.ShowBannerAd();
            }
        }

        // The page shows entries from currentIteration up to five more, fewer at the list's end.
        int pageEnd = currentIteration + 5;
        for (int i = currentIteration; i < pageEnd && i < levelList.Length; i++)
        {
            if (levelList[i].gameObject.activeInHierarchy)
            {
                // Only active entries advance the count, so with all five active the first page
                // leaves currentIteration at 5.
                currentIteration += 1;
                levelList[i].DOAnchorPosX(0, 0.4f).SetEase(Ease.OutCubic);
                yield return new WaitForSeconds(0.05f);
            }
        }

        yield break;
    }

    public void BackButton()
    {
        gameObject.SetActive(false);
        LevelDescPopup.instance.Close();

        for (int i = 0; i < levelList.Length; i++)
        {
            levelList[i].anchoredPosition = challengeListOriginalPositions[i];
        }

        // The overlay and banner were only shown when gameOverMenuNav was false, so they are
        // hidden only on that path.
        if (gameOverMenuNav)
        {
            gameOverMenuScript.gameObject.SetActive(true);
        }
        else
        {
            backgroundOverlay.gameObject.SetActive(false);
            backgroundOverlay.alpha = 0;
            if (GSettings.instance.showAds)
            {
                AdLoader.instance.HideBannerAd();
            }
        }
    }


    IEnumerator ChangePage(bool next)
    {
        prevButton.interactable = false;
        nextButton.interactable = false;

        if (next)
        {
            // Slides out the five entries just shown on the page being left.
            for (int i = currentIteration - 5; i < currentIteration; i++)
            {
                if (levelList[i].gameObject.activeInHierarchy)
                {
                    levelList[i].DOAnchorPosX(-540, 0.4f).SetEase(Ease.OutCubic);
                    yield return new WaitForSeconds(0.05f);
                }
            }

            int pageEnd = currentIteration + 5;
            for (int i = currentIteration; i < pageEnd && i < levelList.Length; i++)
            {
                if (levelList[i].gameObject.activeInHierarchy)
                {
                    currentIteration += 1;
                    levelList[i].DOAnchorPosX(0, 0.4f).SetEase(Ease.OutCubic);
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
        else
        {
            // Slides the current page out to the right, then walks back down through the previous
            // five.
            int pageStart = (currentIteration - 1) / 5 * 5;
            for (int i = currentIteration - 1; i >= pageStart; i--)
            {
                if (levelList[i].gameObject.activeInHierarchy)
                {
                    levelList[i].DOAnchorPosX(540, 0.4f).SetEase(Ease.OutCubic);
                    yield return new WaitForSeconds(0.05f);
                }
            }

            // A short last page counts as a full one from here.
            currentIteration = pageStart + 5;
            // Continuing the example: currentIteration becomes 15, the loop runs i from 9 down to
            // 5, and each active entry lowers the count back to 10.
            int pageEnd = currentIteration - 10;
            for (int i = currentIteration - 6; i >= pageEnd; i--)
            {
                if (levelList[i].gameObject.activeInHierarchy)
                {
                    currentIteration -= 1;
                    levelList[i].DOAnchorPosX(0, 0.4f).SetEase(Ease.OutCubic);
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        // A count of 5 means the first page is showing and a count equal to the list length means
        // the last; both tests assume every entry is active.
        if (currentIteration == 5)
        {
            prevButton.interactable = false;
        }
        else
        {
            prevButton.interactable = true;
        }
        if (currentIteration == levelList.Length)
        {
            nextButton.interactable = false;
        }
        else
        {
            nextButton.interactable = true;
        }
        yield break;
    }

    public void NextPage()
    {
        StartCoroutine(ChangePage(true));
    }

    public void PrevPage()
    {
        StartCoroutine(ChangePage(false));
    }
}
