/*
 * Gameplay, timing and layout constants, plus the 640×960 reference resolution used to compare the
 * real screen's aspect ratio.
 */
using UnityEngine;

public static class ValueData
{
	public const float GAME_TIME = 30;
	public const int STATUS_LV_MAX = 998;
	public const int COIN_MAX = 999999999;
	public const int TIME_LABEL_ANIMATION_STATRT_TIME=10;
	public const int INT_MAX_BORDER = 99999999;
	public const float Z_POSITION = 0.3f;
	public const float ROTATION_Y = 120f;
	public const float SCREEN_SIZE_DEFULT_WIDTH = 640f;
	public const float SCREEN_SIZE_DEFULT_HEIGHT = 960f;
	public const float SCENE_FADE_TIME = 0.3f;
	public const float WINDOW_ANIMATION_TIME = 0.2f;
	public const float WINDOW_OPEN_DELAY_TIME = 0.3f;
	public const float BACK_FADE_TIME = 0.2f;
	public const float START_METHOD_DELAY = 0.1f;
	public const float BATTLE_PARTY_WINDOW_ANIMATION_TIME = 0.3f;
	public static readonly Vector3 GRAVITY = new Vector3 (0f, -20f, 0f);
	public static readonly Vector3 LOWER_LEFT_POSITION = new Vector3 (-6.4f, 1f, Z_POSITION);
	public static readonly Vector3 UPPER_RIGHT_POSITION = new Vector3 (5.7f, 5f, Z_POSITION);

	public static float GetScreenSizeRate ()
	{
		// Divides the reference aspect (640/960 ≈ 0.667) by the screen's; a 1080×1920 screen
		// (0.5625) gives about 1.185, so values above 1 mean a screen narrower than the reference.
		return (SCREEN_SIZE_DEFULT_WIDTH / SCREEN_SIZE_DEFULT_HEIGHT) / ((float)Screen.width / (float)Screen.height);
	}
}
