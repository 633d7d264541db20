/*
 * Pulses the play button forever: over each second its alpha heads to 0.8 and its y to 140, both
 * shaped by loopCurve, then both restart from their starting values.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PlayButtonGlower : MonoBehaviour
{

    [SerializeField]
    private Image playButtonImage;
    [SerializeField]
    private RectTransform playButtonRT;
    [SerializeField]
    private AnimationCurve loopCurve;


    void Start()
    {
        playButtonImage.DOFade(0.8f, 1f).SetEase(loopCurve).SetLoops(-1);
        playButtonRT.DOAnchorPosY(140f, 1f).SetEase(loopCurve).SetLoops(-1);
    }

}
