/*
 * Holds the leaderboard identifier as a constant string for other scripts to read.
 */
using UnityEngine;
public static class LeaderboardGooglePlayService
{
	public const string leaderboard_leaderboard_cube_tower_defense = "LEADERBOARD_ID_PLACEHOLDER";
}
