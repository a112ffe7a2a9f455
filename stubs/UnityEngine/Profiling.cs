// Stand-in for the Unity engine: the profiler (UnityEngine.Profiling).
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        // A texture counts 4 bytes a pixel; other objects 0.
        public static long GetRuntimeMemorySizeLong(Object o)
        {
            Texture t = o as Texture;
            return t != null ? (long)t.width * t.height * 4 : 0;
        }
    }
}
