// Stand-in for the third-party pixel-perfect camera asset: only the settings PixelSnap reads, and its Vector3 xy() extension.
using UnityEngine;

public class PixelPerfectCamera : MonoBehaviour
{
    public bool retroSnap;
    public float assetsPixelsPerUnit = 100f;
}

public static class Vector3Extensions
{
    public static Vector2 xy(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}
