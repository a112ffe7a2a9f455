// Stand-in for the Unity Standard Assets: cross-platform input (only its namespace is used).
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}
