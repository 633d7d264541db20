/*
 * Reports one-time achievements through Unity's Social API. It records each unlock in
 * Achievements.instance only inside a report's success callback, so a failed report leaves the
 * flag false and the check can fire again later. Play arms a 30-second check for a score of zero.
 * ScoremongerUp keeps a sliding 30-second tally of points. EndGameAchievementCheck tests
 * end-of-run stats and then saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance { get; private set; } // Singleton
    [HideInInspector]
    public int scoremongerTally;
    /// <summary>
    /// Kept only in memory and never saved; once set, ScoremongerUp ignores every later call for
    /// the life of this component.
    /// </summary>
    private bool scoreMongerEarned;

    void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        if (!Achievements.instance.scoreWhatScoreUnlocked)
        {
            Invoke("WhatScoreTracker", 30);
        }
    }

    public void ScoremongerUp(int amount)
    {
        if (scoreMongerEarned)
        {
            return;
        }

        // Each addition that stays below 30 is taken back 30 s later, so the tally holds the
        // points gained in the last 30 s. Example: +10 at 0 s and +10 at 5 s give 20. A third +10
        // at 20 s reaches 30 and reports the achievement. At 32 s it would only bring the tally
        // back to 20, because the first 10 dropped off at 30 s.
        scoremongerTally += amount;

        if (scoremongerTally >= 30)
        {
            scoreMongerEarned = true;
            Social.ReportProgress("ACHIEVEMENT_ID_SCOREMONGER", 100, (bool success) =>
            {
                if (success)
                {
                    Achievements.instance.scoremongerUnlocked = true;
                }
            });
        }
        else
        {
            StartCoroutine(ScoremongerPointTimeOut(amount));
        }
    }

    IEnumerator ScoremongerPointTimeOut(int amount)
    {
        yield return new WaitForSeconds(30);
        scoremongerTally -= amount;
    }

    void WhatScoreTracker()
    {
        if (ScoreKeeper.instance.score == 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_SCORE_WHAT_SCORE", 100, (bool success) =>
            {
                if (success)
                {
                    Achievements.instance.scoreWhatScoreUnlocked = true;
                }
            });
        }
    }

    public void EndGameAchievementCheck()
    {
        if (LifeStats.instance.GetAPM() >= 3.5f && LifeStats.instance.lifeTime >= 30 && !Achievements.instance.apmUnlocked)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_APM", 100, (bool success) =>
            {
                if (success)
                {
                    Achievements.instance.apmUnlocked = true;
                }
            });
        }
        if (Achievements.instance.totalPointsCollected >= 1000 && !Achievements.instance.CollectorUnlocked)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COLLECTOR", 100, (bool success) =>
            {
                if (success)
                {
                    Achievements.instance.CollectorUnlocked = true;
                }
            });
        }
        if (LifeStats.instance.gatesOpened >= 3 && !Achievements.instance.gatekeeperUnlocked)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_GATEKEEPER", 100, (bool success) =>
            {
                if (success)
                {
                    Achievements.instance.gatekeeperUnlocked = true;
                }
            });
        }
        // This save runs right after the reports are started, so a flag that a callback sets
        // afterwards reaches disk only on a later save.
        SaveAndLoad.SaveAchievements();
    }
}
