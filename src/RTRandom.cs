/*
 * Seeds the shared UnityEngine.Random generator, so the same seed repeats the later draws.
 */
namespace Brilalia
{
    public static class RTRandom
    {
        public static void InitSeed(int seed)
        {
            UnityEngine.Random.InitState(seed);
        }
    }
}
