/*
 * Counts frames in Update over real-time windows of updateInterval seconds and draws the latest
 * frame rate through OnGUI.
 */
using UnityEngine;

public class FPSScript : MonoBehaviour
{
    float lastInterval;
    int frames = 0;
    float fps;

    public float updateInterval = 0.5f;
    
    public bool isViewFpsRate = true;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {
        if (!isViewFpsRate)
            return;

        GUILayout.Label("<color=white><size=15>" + fps.ToString("f2") + "</size></color>");
    }

    void Update()
    {
        ++frames;

        float timeNow = Time.realtimeSinceStartup;

        if (timeNow > lastInterval + updateInterval)
        {
            // Example: 30 frames counted over 0.5 s gives 60, and fps keeps that value until the
            // next window closes.
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
