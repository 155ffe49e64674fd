/*
 * PlayerPrefs key names shared by the menus and GameManager; GameManager appends numbers to some,
 * e.g. BEST_TIME plus mode and track, and GAME_SESSION_COUNT plus mode.
 */
using UnityEngine;

public class Constants {

	public static string SELECTED_MODE = "selected_mode";
	public static string SELECTED_VEHICAL = "selected_vehical";
	public static string UNLOCKED_VEHICAL = "unlocked_vehical_";
	public static string SELECTED_TRACK = "selected_track";

	public static string TOTAL_CASH = "total_cash";

	public static string BEST_TIME = "best_time";

	public static string RATEUS_COUNT = "rateus_count";
	public static string GAME_SESSION_COUNT = "game_session_count";

	public static string MUSIC = "Music";
	public static string SOUND = "Sound";
}
