/// <summary>
/// Holds achievement and leaderboard identifiers as compile-time string constants. Because they are
/// const, each caller gets its own copy of the value at build time, so changing one means
/// rebuilding every caller.
/// </summary>
public static class GPConstants
{
	public const string achievement_gatekeeper = "YOUR_ACHIEVEMENT_GATEKEEPER_ID";
	public const string achievement_apm_master = "YOUR_ACHIEVEMENT_APM_MASTER_ID";
	public const string leaderboard_too_fast = "YOUR_LEADERBOARD_TOO_FAST_ID";
	public const string achievement_precise = "YOUR_ACHIEVEMENT_PRECISE_ID";
	public const string leaderboard_seeing_red = "YOUR_LEADERBOARD_SEEING_RED_ID";
	public const string achievement_collector = "YOUR_ACHIEVEMENT_COLLECTOR_ID";
	public const string leaderboard_rapid_tapper = "YOUR_LEADERBOARD_RAPID_TAPPER_ID";
	public const string leaderboard_high_scores_survival = "YOUR_LEADERBOARD_HIGH_SCORES_SURVIVAL_ID";
	public const string achievement_score_what_score = "YOUR_ACHIEVEMENT_SCORE_WHAT_SCORE_ID";
}
