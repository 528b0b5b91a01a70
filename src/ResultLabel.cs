/*
 * Fills the result screen's score and high-score labels, swapping the high-score line for a
 * new-record label when the score beats it. It also builds a two-line share text from whichever of
 * those labels are visible.
 */
using UnityEngine;

public class ResultLabel : MonoBehaviour
{
    [SerializeField] private UILabel _highScoreTitleLabel;  // ハイスコア表記の前に出す文字
    [SerializeField] private UILabel _scoreLabel;           // スコアの値を表示する
    [SerializeField] private UILabel _scoreTitleLabel;      // スコア表記の前に出す文字
    [SerializeField] private UILabel _highScoreLabel;       // ハイスコアの値を表示する
    [SerializeField] private UILabel _newRecordLabel;		// 新記録更新時に出す表記

	/// <summary>
	/// 初期化(スコアの数値設定も行う)
	/// 
	/// 呼び出し元：
	/// ResultUIManager
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="highScore">ハイスコア</param>
	public void Init(int score, int highScore)
	{
		// 今回のスコア
		if (score == 0) {
			// The "#,#" custom format prints nothing for zero, so zero is written explicitly.
			_scoreLabel.text = "0";
		}
		else {
			_scoreLabel.text = string.Format ("{0:#,#}", score);
		}

		// 今までのスコア
		if (highScore == 0) {
			_highScoreLabel.text = "0";
		}
		else {
			_highScoreLabel.text = string.Format ("{0:#,#}", highScore);
		}
		
		// スコアの数値から、新記録出力/今までのベストスコアの変更を判断する
		bool isHighScore = score > highScore;
		_highScoreTitleLabel.gameObject.SetActive (! isHighScore);
		_highScoreLabel.gameObject.SetActive (! isHighScore);
		_newRecordLabel.gameObject.SetActive (isHighScore);
	}

	/// <summary>
	/// SNS投稿用テキスト取得
	/// 
	/// 呼び出し元：
	/// ResultUIManager
	/// </summary>
	/// <returns></returns>
	public string GetText()
	{
		string text = _scoreTitleLabel.text + _scoreLabel.text + "\n";
		// Relies on Init having set the new-record label's active state.
		if (_newRecordLabel.gameObject.activeSelf) {
			text += _newRecordLabel.text;
		} else {
			text += _highScoreTitleLabel.text + _highScoreLabel.text;
		}

		return text;
	}
}
