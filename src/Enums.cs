/*
 * Shared enums for game, tower animation and carrier states, plus the leaderboard ID constant.
 */
using UnityEngine;

public enum GameState { MENU = 0, GAMEPLAY = 1, FINAL_SCREEN = 2, TRANSITION = 3 };
public enum TowerAnimationState { DELAY = 0, APPEARENCE = 1, ROTATION = 2 };
public enum CarrierState { FROM = 0, ROTATION = 1, TO = 2, REACHED = 3 };

public static class GPGSIds
{
    public const string leaderboard_highest_level = "YOUR_LEADERBOARD_ID";
}
