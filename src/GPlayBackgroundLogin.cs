/*
 * Signs the local user in to the platform social service. On success it copies completed
 * achievements into the Achievements flags. The login outcome is then stored as the
 * automatic-login setting and saved either way.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GPlayBackgroundLogin
{
  public static void Login()
  {
    Social.localUser.Authenticate((bool success) =>
    {
      if (success)
      {
        CheckAchievements();
        GSettings.instance.gPlayAutomaticLogin = true;
      }
      else
        GSettings.instance.gPlayAutomaticLogin = false;

      // This runs after both branches, so a failed login also saves automatic login as off.
      SaveAndLoad.SaveSettings();
    });
  }

  public static void CheckAchievements()
  {
    Social.LoadAchievements(earnedAchievements =>
    {
      for (int i = 0; i < earnedAchievements.Length; i++)
      {
        if (earnedAchievements[i].completed)
        {
          // Ids not listed here are ignored, so these strings must match the ids the service
          // returns.
          switch (earnedAchievements[i].id)
          {
            case "ACHIEVEMENT_ID_COLLECTOR":
              Achievements.instance.CollectorUnlocked = true;
              break;
            case "ACHIEVEMENT_ID_SCORE_WHAT_SCORE":
              Achievements.instance.scoreWhatScoreUnlocked = true;
              break;
            case "ACHIEVEMENT_ID_GATEKEEPER":
              Achievements.instance.gatekeeperUnlocked = true;
              break;
            case "ACHIEVEMENT_ID_SCOREMONGER":
              Achievements.instance.scoremongerUnlocked = true;
              break;
            case "ACHIEVEMENT_ID_APM":
              Achievements.instance.apmUnlocked = true;
              break;
          }
        }
      }
    });
  }
}
