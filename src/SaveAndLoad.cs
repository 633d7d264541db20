/*
 * Saves and loads each static singleton as JSON in its own file under
 * Application.persistentDataPath. Each save overwrites the whole file with the current instance.
 * Each load replaces the instance only when the file exists and parses to a non-null object.
 * Exceptions are logged and swallowed, so a failed load leaves the earlier values in place.
 * Because a load swaps in a new object, other code should read X.instance at each use rather than
 * keep an old reference.
 */
using System.IO;
using UnityEngine;

public static class SaveAndLoad
{

    #region Score
    public static void SaveScore()
    {
        try
        {
            File.WriteAllText(Application.persistentDataPath + "/s.s", JsonUtility.ToJson(Scores.instance));
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Saving Score: " + e);
        }
    }

    public static void LoadScore()
    {
        if (File.Exists(Application.persistentDataPath + "/s.s"))
        {
            try
            {
                Scores loaded = JsonUtility.FromJson<Scores>(File.ReadAllText(Application.persistentDataPath + "/s.s"));
                if (loaded != null)
                {
                    // The old Scores object is dropped here, so edits made to it after this load
                    // are lost.
                    Scores.instance = loaded;
                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Error Loading Score: " + e);
            }
        }
    }
    #endregion

    #region Settings

    public static void SaveSettings()
    {
        try
        {
            File.WriteAllText(Application.persistentDataPath + "/gs.s", JsonUtility.ToJson(GSettings.instance));
        }
        catch (System.Exception e)
        {       
            Debug.Log("Error Saving Settings: " + e);
        }
    }

    public static void LoadSettings()
    {
        if (File.Exists(Application.persistentDataPath + "/gs.s"))
        {
            try
            {
                // Keys absent from an older gs.s file are not written by the parser, so they keep
                // whatever the new object already holds.
                GSettings loaded = JsonUtility.FromJson<GSettings>(File.ReadAllText(Application.persistentDataPath + "/gs.s"));
                if (loaded != null)
                {
                    GSettings.instance = loaded;
                }
            }
             catch (System.Exception e)
        {       
            Debug.Log("Error Loading Settings: " + e);
        }           
        }
    }
    #endregion

    #region Achievements

    public static void SaveAchievements()
    {
        try
        {
            File.WriteAllText(Application.persistentDataPath + "/a.s", JsonUtility.ToJson(Achievements.instance));
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Saving Achievements: " + e);
        }
    }

    public static void LoadAchievements()
    {
        try
        {
            // The existence check sits inside the try here, so an exception from it is also logged
            // rather than thrown.
            if (File.Exists(Application.persistentDataPath + "/a.s"))
            {
                Achievements loaded = JsonUtility.FromJson<Achievements>(File.ReadAllText(Application.persistentDataPath + "/a.s"));
                if (loaded != null)
                {
                    Achievements.instance = loaded;
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Loading Achievements: " + e);
        }
    }

    #endregion

    #region Level Score

    public static void SaveLevelScore(string levelName)
    {
        try
        {
            // The file name comes from the level name, so a level called Alpha is stored as
            // Alpha.s in the same folder as the other save files.
            File.WriteAllText(Application.persistentDataPath + "/" + levelName + ".s", JsonUtility.ToJson(LevelScore.instance));
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Saving Level Score: " + e);
        }
    }

    /// <summary>
    /// Returns true only when the level's file exists and parses to a non-null object.
    /// LevelDescPopup uses false to show "-" for a level with no saved result.
    /// </summary>
    public static bool LoadLevelScore(string levelName)
    {
        try
        {
            if (File.Exists(Application.persistentDataPath + "/" + levelName + ".s"))
            {            
                LevelScore loaded = JsonUtility.FromJson<LevelScore>(File.ReadAllText(Application.persistentDataPath + "/" + levelName + ".s"));
                if (loaded == null)
                {
                    return false;
                }
                LevelScore.instance = loaded;
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Error Loading Level Score: " + e);
            return false;
        }
    }

    #endregion
}
