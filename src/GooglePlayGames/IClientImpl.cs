/*
 * Platform hook that builds the platform configuration and a token client for a player ID,
 * optionally reset.
 */
using Com.Google.Android.Gms.Common.Api;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
  interface IClientImpl {
    PlatformConfiguration CreatePlatformConfiguration();
    TokenClient CreateTokenClient(string playerId, bool reset);
  }
}
