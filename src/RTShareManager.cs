using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TheNextFlow.UnityPlugins;

/// <summary>
/// Persistent screenshot singleton: captures the screen at the end of the frame into the preview
/// image and/or a PNG file, and hands the last file to the device's share sheet.
/// </summary>
public class RTShareManager : MonoBehaviour
{
    public static RTShareManager instance = null;

    public RawImage previewImage;

    private const string fileName = "screenshot.png";
    // Null until a capture has been written to a file.
    private string capturedFilePath;

    private void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void CaptureTargetScreen(bool toRawImage, bool toFile)
    {
        StartCoroutine(CaptureCoroutine(toRawImage, toFile));
    }

    private IEnumerator CaptureCoroutine(bool toRawImage, bool toFile)
    {
        // The frame must be fully drawn before it is read.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();

        if (toRawImage)
        {
            previewImage.texture = texture;
        }

        if (toFile)
        {
            string path = Path.Combine(Application.persistentDataPath, fileName);
            File.WriteAllBytes(path, texture.EncodeToPNG());
            capturedFilePath = path;
        }
    }

    public void OnShareButton()
    {
        if (capturedFilePath == null)
            return;

        MobileNativeShare.ShareImage(capturedFilePath, "");
    }
}
