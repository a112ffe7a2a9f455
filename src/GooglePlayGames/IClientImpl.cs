/*
 * Internal platform client contract: it fetches player stats through a native API client pointer
 * with a status-code callback, sets popup gravity, and builds platform configurations and token
 * clients.
 */
using System;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        void GetPlayerStats(global::System.IntPtr apiClientPtr,
            global::System.Action<CommonStatusCodes, PlayerStats> callback);
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
        TokenClient CreateTokenClient(bool reset);
    }
}
