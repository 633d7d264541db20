/*
 * Loads the level named in CurrentLevelInfo additively, then removes this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelAssets : MonoBehaviour
{
  private void Awake()
  {
    SceneManager.LoadScene(CurrentLevelInfo.instance.levelName, LoadSceneMode.Additive);
    Destroy(this);
  }
}
