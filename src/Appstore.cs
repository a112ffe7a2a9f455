using UnityEngine;

/// <summary>
/// Sits on a child of GameManager; opens this app's store page.
/// </summary>
public class Appstore : MonoBehaviour
{
    public void onViewAppstore()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
