/*
 * Selects public or social leaderboard entries; the values start at one.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }
}
