/*
 * Fixed app settings: store ids, Japanese and English titles, share message formats with a {0}
 * slot after the hashtag line, and ranking defaults.
 */
using UnityEngine;

public static class SettingValue
{	
	public const string APPLICATION_ID_IOS = "YOUR_IOS_APP_ID";
	public const string APPLICATION_ID_ANDROID = "YOUR_ANDROID_PACKAGE_ID";
	public const string TITLE = "30秒ヒーロー";
	public const string TITLE_ENGLISH = "30SecHero";
	public const string SHARE_MESSAGE_FORMAT = "#30秒ヒーロー\n{0}";
	public const string SHARE_MESSAGE_FORMAT_ENGLISH = "#30SecHero\n{0}";
	public const string SHARE_URL = "http://share.example/hero";

	public enum RankingType
	{
		HighScore
	}

	public static readonly int[] RANKING_INITIAL_VALUE = new int[2];
}
