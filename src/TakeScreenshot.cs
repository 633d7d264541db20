/*
 * When Space is pressed, captures a 2560 by 1440 PNG from the attached camera and writes it to the
 * persistent data path, named after the current time.
 */
using System.Collections;
using UnityEngine;
using System;

public class TakeScreenshot : MonoBehaviour
{

  /// <summary>
  /// Filled in Awake from a Camera on the same GameObject.
  /// </summary>
  private Camera screenshotCamera;

  [SerializeField] private bool noBackground;

  private void Awake()
  {
    this.screenshotCamera = GetComponent<Camera>();
  }

  // Update is called once per frame
  private void LateUpdate()
  {
    if (Input.GetKeyDown(KeyCode.Space))
    {
      StartCoroutine(this.ScreenShot());
    }
  }

  private IEnumerator ScreenShot()
  {
    yield return new WaitForEndOfFrame();

    RenderTexture rT = new RenderTexture(2560, 1440, 32);
    rT.antiAliasing = 8;

    this.screenshotCamera.targetTexture = rT;
    Texture2D screenshot;

    // ARGB32 keeps an alpha channel so a transparent background survives, while RGB24 drops it.
    if (noBackground)
      screenshot = new Texture2D(this.screenshotCamera.targetTexture.width, this.screenshotCamera.targetTexture.height, TextureFormat.ARGB32, false);
    else
      screenshot = new Texture2D(this.screenshotCamera.targetTexture.width, this.screenshotCamera.targetTexture.height, TextureFormat.RGB24, false);

    this.screenshotCamera.Render();
    // ReadPixels copies from the active render texture, so rT must be active here. Both targets
    // are reset afterwards so the camera renders to the screen again.
    RenderTexture.active = rT;
    screenshot.ReadPixels(new Rect(0, 0, this.screenshotCamera.targetTexture.width, this.screenshotCamera.targetTexture.height), 0, 0);
    this.screenshotCamera.targetTexture = null;
    RenderTexture.active = null;
    Destroy(rT);

    byte[] bytes = screenshot.EncodeToPNG();
    Destroy(screenshot);

    string filename = Application.persistentDataPath + "/" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png";

    System.IO.File.WriteAllBytes(filename, bytes);
    Debug.Log("Screenshot Taken: " + filename);
  }
}
