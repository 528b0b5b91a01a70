/*
 * Count-up label for the player's high-score ranking. It formats the rank for the current language
 * and appends an arrow and colour showing whether the rank rose, fell or held since the previous
 * value.
 */
using UnityEngine;
using static TypeData;

public class RankLabel : CountUpLabel
{
	[SerializeField, ColorUsage(false)] private Color _rankUpColor;
	[SerializeField, ColorUsage(false)] private Color _rankDonwColor;
	[SerializeField, ColorUsage(false)] private Color _normalColor;

	/// <summary>
	/// 状態のUPを行う
	/// 
	/// 呼び出し元：
	/// ResultUIManager
	/// </summary>
	public void UpdateRank()
	{
		// ランキングの順位を取得( ソートされたハイスコアのランキングのみが情報を更新し、フィルタされたランキングはそれを参照するため )
		int rank = RankingManager.Instance.MyRankList [SettingValue.RankingType.HighScore.ToString ()];

		// 取得中なら取得中と表示
		if (rank == -1) {
			if (CommonUIManager.Instance.GetLanguageType () == LanguageType.Japanese) {
				_label.text = "取得中";
			} else {
				_label.text = "Retrieving";
			}
			// 取得中は、スコアの文字列 = 取得中である。
			_value = rank;
			_viewValue = _value;
			_countValue = _value;
			return;
		}

		// ランキングを更新
		UpdateValue (rank);
	}
	
	/// <summary>
	/// 文字列を決める
	/// </summary>
	public override void UpdateValue (int value)
	{
		SetFormat (value);
		
		base.UpdateValue (value);
	}

	private void SetFormat (int value)
	{
		// 順位の文字列表現を決める
		if (CommonUIManager.Instance.GetLanguageType () == LanguageType.Japanese) {
			_textFormat = "{0}位";
		} else {
			_textFormat = "No.{0}";
		}
		Color color = _normalColor;

		// 初期ならば、記号をつけない
		if (_value == -1) {
		} else if (value < _value) {
			// A smaller number is a better rank, so going from 12 to 8 adds the up arrow and the
			// rank-up colour.
			_textFormat += "↑";
			color = _rankUpColor;
		} else if (value > _value) {
			_textFormat += "↓";
			color = _rankDonwColor;
		} else {
			_textFormat += "→";
		}

		color.a = 1.0f;
		_label.color = color;
	}
}
