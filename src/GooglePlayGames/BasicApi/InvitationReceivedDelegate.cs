using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    /// <summary>Delegate to be invoked when an invitation is available for the player to accept.</summary>
    /// <remarks>An invitation might be available because the player tapped on the inviation notification outside of the game or chose to see the list of available invitations while already playing. In the latter case, the second parameter indicates that the client recommends auto-accepting, but only if the player confirms they are not already playing (in which case it would be inappropriate to interrupt the player).</remarks>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
