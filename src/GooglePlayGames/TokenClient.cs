using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Reports progress for an id. The callback receives a bool outcome.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

    /// <summary>  An interface for supporting fetching the AccessToken.</summary>
    /// <remarks>  All methods (other than the rationale) should be non-blocking.</remarks>
    internal interface TokenClient
    {
        /// <summary>  Retrieves the email address associated wit hthe logged in user.</summary>
        /// <remarks>
        /// This method assumes that the email scopce is enabled and the user has previously
        /// granted access.  Since this method is non-blocking, if this method returns null,
        /// it should be called again in the future.
        /// </remarks>
        string GetEmail();

        /// <summary>  Retrieves the email address associated wit hthe logged in user.</summary>
        /// <remarks>
        /// This method assumes that the email scopce is enabled and the user has previously
        /// granted access.  Since this method is non-blocking, if this method returns null,
        /// it should be called again in the future.  The callback will indicate whether the
        /// email retrieval was successful along with the email address.
        /// </remarks>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>  Retrieves an AccessToken that can be used with backend services.</summary>
        /// <remarks>
        /// This method assumes that the profile scopce is enabled and the user has previously
        /// granted access.  Since this method is non-blocking, if this method returns null,
        /// it should be called again in the future.
        /// </remarks>
        string GetAccessToken();

        /// <summary>  Retrieves an Id Token for authenticating the player with a game server.</summary>
        /// <remarks>
        /// This method is non-blocking.  When the token is retried, the idTokenCallback will be
        /// invoked on the UI Thread.
        /// </remarks>
        /// <param name="serverClientId">Obtained from the Google Developer Console.</param>
        /// <param name="idTokenCallback">Callback to receive the Id Token.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>  Announces the rationale string to display to the user.  The rationale
        /// message should explain the value to the player.  Since the OS needs permission
        /// from the user, this can help explain why the game needs to authorize the
        /// application and which scopes we are requesting.  This call should be made before
        /// calling AccessToken or GetEmail so that in case the authorization needs more access
        /// from the user, the full rationale can be provided.</summary>
        /// <param name="rationale">The message describing why the authorization is necessary.</param>
        void SetRationale(string rationale);
    };
}
