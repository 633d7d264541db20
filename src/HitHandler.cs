/*
 * Shared singleton that carries out what hit objects and the finish line ask for, such as death,
 * finishing, teleport, bonus points and speed sounds, by updating ZigZag, ScoreKeeper,
 * achievements and the game-over UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HitHandler : MonoBehaviour
{
  public static HitHandler instance { get; private set; }
  [SerializeField] private AudioSource[] soundFX;
  [SerializeField] private GameObject gameOverMenu;
  [SerializeField] private GameObject scoreUI;
  [SerializeField] private AudioClip finishLevelSFX;
  /// <summary>
  /// instance is set here, so callers can reach it only after this object's Awake has run.
  /// </summary>
  private void Awake()
  {
    instance = this;
  }
  public void Die()
  {
    StartCoroutine(DieEffects());
  }
  /// <summary>
  /// Stops the score, achievement and line coroutines before showing the game-over menu. It then
  /// drops the placed line pieces from newest to oldest, 0.05 seconds apart, each falling to y =
  /// -20 over one second.
  /// </summary>
  public IEnumerator DieEffects()
  {
    ZigZag.instance.dead = true;
    scoreUI.SetActive(false);
    ScoreKeeper.instance.StopAllCoroutines();
    AchievementManager.instance.StopAllCoroutines();
    AchievementManager.instance.CancelInvoke();
    AchievementManager.instance.EndGameAchievementCheck();
    soundFX[0].Play();
    ZigZag.instance.StopAllCoroutines();
    ZigZag.instance.stretchLine.enabled = false;
    gameOverMenu.SetActive(true);
    for (int i = ZigZag.instance.previousLines.Count -1 ; i >= 0; i--)
    {
      ZigZag.instance.previousLines[i].transform.DOMoveY(-20, 1).SetEase(Ease.InSine);
      yield return new WaitForSeconds(0.05f);
    }
  }

  public void FinishLevel()
  {
    soundFX[0].PlayOneShot(finishLevelSFX);
    ScoreKeeper.instance.StopAllCoroutines();
    ScoreKeeper.instance.FinishLevel();
    scoreUI.SetActive(false);
    ZigZag.instance.StopAllCoroutines();
    ZigZag.instance.stretchLine.enabled = false;
    gameOverMenu.SetActive(true);
  }

  public void Teleport(Vector3 targetPos)
  {
    ZigZag.instance.Teleport(targetPos);
  }

  public void BonusPoints(int bonusAmount)
  {
    ScoreKeeper.instance.score += bonusAmount;
    Achievements.instance.totalPointsCollected += bonusAmount;
    soundFX[1].Play();
    if(!Achievements.instance.scoremongerUnlocked)
      AchievementManager.instance.ScoremongerUp(bonusAmount);
  }

  public void SpeedUpSound()
  {
    // soundFX[1] is also played by BonusPoints, which does not set its pitch, so it keeps whatever
    // pitch the last speed pickup set.
    soundFX[1].pitch = 1f;
    soundFX[1].Play();
  }

  public void SlowDownSound()
  {
    soundFX[1].pitch = 0.9f;
    soundFX[1].Play();
  }
}
