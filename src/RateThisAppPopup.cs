/*
 * Animates a rate-this-app popup in on Start and back out after a button choice, saving settings
 * before it closes. Buttons takes 1 to open the store page and stop asking, 2 to ask again later
 * and 3 to stop asking; any other value saves and closes without changing settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RateThisAppPopup : MonoBehaviour
{

    [SerializeField]
    private RectTransform popupRT;
    [SerializeField]
    private RectTransform buttonsRT;
    [SerializeField]
    private CanvasGroup backgroundUIOverlay;

    void Start(){
        StartCoroutine(OpenActions());
    }

    public void Buttons(int buttonType){
        switch(buttonType){
            case 1:
                GSettings.instance.stopRateAsk = true;
                Application.OpenURL ("market://details?id=com.jaltevik.line");
                break;
            
            case 2:
                // Moves the threshold that RateAppCheck compares with startCount four starts
                // further out; for example, 5 becomes 9.
                GSettings.instance.nextRateAsk += 4;
                break;

            case 3:
                GSettings.instance.stopRateAsk = true;
                break;
        }

        // The choice is saved before the close animation, so it is kept even if the popup goes
        // away mid-tween.
        SaveAndLoad.SaveSettings();

        StartCoroutine(CloseActions());
    }

    IEnumerator CloseActions(){
        backgroundUIOverlay.DOFade(0f,0.3f).SetEase(Ease.OutExpo);

        buttonsRT.DOAnchorPosY(0f,0.3f).SetEase(Ease.OutCubic);
        // Each wait is shorter than its 0.3 s tween, so the next step overlaps the end of the
        // previous one.
        yield return new WaitForSeconds(0.25f);

        popupRT.DOAnchorPosX(540f,0.3f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.25f);
        backgroundUIOverlay.gameObject.SetActive(false);
        popupRT.gameObject.SetActive(false);
    }

    IEnumerator OpenActions(){
        backgroundUIOverlay.gameObject.SetActive(true);
        backgroundUIOverlay.DOFade(0.4f,0.3f).SetEase(Ease.OutExpo);

        popupRT.DOAnchorPosX(0f,0.6f).SetEase(Ease.OutElastic);
        // The buttons slide down only once the popup has mostly arrived; its elastic tween keeps
        // running meanwhile.
        yield return new WaitForSeconds(0.5f);

        buttonsRT.DOAnchorPosY(-255f,0.4f).SetEase(Ease.OutCubic);
    }

}
