/*
 * Two read sources: cache-or-network as 0 and network-only as 1.
 */
namespace GooglePlayGames.BasicApi
{

    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }
}
