/*
 * Loops the text boxes forever: drop to y -50 with an elastic ease over one second, pause a
 * second, rise to y 50, pause, then repeat.
 */
using UnityEngine;
using DG.Tweening;

public class HighScoreTicker : MonoBehaviour
{

    [SerializeField]
    private RectTransform textBoxesRT;

    void Start()
    {
        DOTween.Sequence().Append(textBoxesRT.DOAnchorPosY(-50f, 1f).SetEase(Ease.OutElastic)).AppendInterval(1f).Append(textBoxesRT.DOAnchorPosY(50f, 1f).SetEase(Ease.OutElastic)).AppendInterval(1f).SetLoops(-1);
    }

}
