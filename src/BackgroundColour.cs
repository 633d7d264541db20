/*
 * Tints the game camera's background with DOTween. Outside Race levels it eases through random
 * colours forever. SpeedBoostEffect and CrippleSpeedEffect each flash a colour and then ease back
 * to defaultColor over 3.75 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BackgroundColour : MonoBehaviour
{
    public static BackgroundColour instance { get; private set; } // Singleton
    [SerializeField]
    private Camera gameCamera;
    [SerializeField]
    private AnimationCurve colourCurve;
    private Color defaultColor = new Color(0.384f, 0.494f, 0.584f, 0f);

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (CurrentLevelInfo.instance.type != CurrentLevelInfo.LevelTypes.Race)
        {
            StartCoroutine(AlterColour());
        }
    }

    IEnumerator AlterColour()
    {
        while (true)
        {
            // The hue is drawn from 0 to 359 degrees and divided by 360 into the 0–1 range
            // HSVToRGB takes; saturation 0.34 and value 0.58 stay fixed.
            Color randomColour = Color.HSVToRGB(Random.Range(0f, 359f) / 360f, 0.34f, 0.58f);
            yield return gameCamera.DOColor(randomColour, 25).SetEase(colourCurve).WaitForCompletion();
        }
    }

    public void SpeedBoostEffect()
    {
        // Completing any running camera tween first makes the flash start from that tween's end
        // colour. It also ends AlterColour's wait, so that loop then starts a new random tween.
        if (DOTween.IsTweening(gameCamera))
        {
            gameCamera.DOComplete();
        }
        // Red and blue are fixed, and green is 0.584 plus an offset computed from how far
        // ZigZag.instance.speed is above 5.
        float newColor = 0.584f + (ZigZag.instance.speed - 5) * 12 / 255;
        gameCamera.DOColor(new Color(0.384f, newColor, 0.584f, 1), 0.075f).SetEase(Ease.OutExpo).OnComplete(()=> { gameCamera.DOColor(defaultColor, 3.75f).SetEase(Ease.OutExpo); });
    }

    public void CrippleSpeedEffect()
    {
        if (DOTween.IsTweening(gameCamera))
        {
            gameCamera.DOComplete();
        }
        gameCamera.backgroundColor = new Color(0.75f, 0.494f, 0.584f, 1);
        gameCamera.DOColor(defaultColor, 3.75f).SetEase(Ease.OutExpo);
    }
}
