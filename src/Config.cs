/*
 * Holds shared tuning numbers, tag strings compared against object tags, and the enum of game
 * states, all as static members read by other scripts.
 */
using UnityEngine;

public static class Config {  
    /// <summary>
    /// Plain static fields rather than const, so any script can change these values at runtime.
    /// </summary>
    public static int[] listPrice = new int[] { 200, 300, 300, 500, 1200, 1200};
    public static int TROPHY_BRONZE = 800;
    public static int TROPHY_SILVER = 2000;
    public static int TROPHY_GOLD = 5000;

    public static int REWARD_VIDEO_GEM = 10;
    public static int TIME_TO_SHOW_AD = 5;
    public static int TIME_TO_SHOW_RATE = 50;
    public static int TIME_TO_WATCH_AD = 300;
    /// <summary>
    /// Five anchors in ascending order, named alongside SPEED_UP_1 to SPEED_UP_5.
    /// </summary>
    public static int ANCHOR_1 = 200;
    public static int ANCHOR_2 = 400;
    public static int ANCHOR_3 = 700;
    public static int ANCHOR_4 = 1000;
    public static int ANCHOR_5 = 2000;
    public static int SPEED_UP_1 = 8; 
    public static int SPEED_UP_2 = 10;
    public static int SPEED_UP_3 = 12;
    public static int SPEED_UP_4 = 14;
    public static int SPEED_UP_5 = 16;
    public static float SPEED_BONUS = 1.5f;
    public static float RAT_JUMP = 10;
    public static float ROOTER_JUMP = 9;
    public static float ROOTER_JUMP_HIGHT = 11;
    /// <summary>
    /// Each string must exactly match a tag set on objects in the editor.
    /// </summary>
    public static string PLAYER_TAG = "Player";
    public static string HOUSE_TAG = "House";
    public static string GEM_TAG = "Gem";
    public static string OBSTACLE_TAG = "Obstacle";
    public static string BOMB_TAG = "Bomb";
    public static string GROUND_TAG = "Ground";
    /// <summary>
    /// Lists the states only; no transitions between them are enforced here.
    /// </summary>
    public enum GameState { Waiting, Playing, Pause, GameOver } ;
}
