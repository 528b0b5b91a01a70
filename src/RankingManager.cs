/*
 * Scene singleton that sends scores to RankingServer under the saved user name and remembers the
 * rank returned for each ranking type, keyed by the enum name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ランキングの管理
/// 【スコアをランキングサーバーに送り、自分の順位を保持する】
/// </summary>
public class RankingManager : SingletonMonoBehaviour<RankingManager>
{
	/// <summary>
	/// ランキング名から自分の順位 (-1 until the server answers)
	/// </summary>
	private Dictionary<string, int> _myRankList = CreateRankList();
	public Dictionary<string, int> MyRankList
	{
		get { return _myRankList; }
	}

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
	}

	private static Dictionary<string, int> CreateRankList()
	{
		var rankList = new Dictionary<string, int>();
		foreach (SettingValue.RankingType rankingType in System.Enum.GetValues(typeof(SettingValue.RankingType)))
		{
			// Every RankingType starts at -1, so a key exists for each type before any score is
			// sent.
			rankList[rankingType.ToString()] = -1;
		}
		return rankList;
	}

	/// <summary>
	/// 保存されたユーザー名でスコアを送り、返ってきた順位を保持
	/// </summary>
	public void SendRanking(SettingValue.RankingType type, int score)
	{
		string userName = SettingDataManager.Instance.LoadUserName();
		// Overwrites the stored rank with whatever SendScore returns for this call.
		_myRankList[type.ToString()] = RankingServer.SendScore(type.ToString(), userName, score);
	}

	/// <summary>
	/// ハイスコアのランキングを表示
	/// </summary>
	public void ShowRanking()
	{
		RankingServer.ShowBoard(SettingValue.RankingType.HighScore.ToString());
	}
}
