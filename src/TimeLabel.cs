using UnityEngine;
using System.Collections.Generic;
using static TypeData;

/// <summary>
/// 残り時間ラベル
/// </summary>
public class TimeLabel : MonoBehaviour
{
	private UILabel _label;			// ラベル
	private Color _normalColor;		// ノーマル色
	private Color _redColor;		// 赤色

	[SerializeField] private List<UITweener> _animationList;	// 点滅させるアニメーション

	// 設定した秒数からの点滅設定(1秒ごと)
	private int _animationStartTime;

	void Awake()
	{
		// 各色の初期化
		_label = GetComponent<UILabel> ();
		_normalColor = _label.color;
		_redColor = _normalColor;
		// Removing green turns the base colour toward red, so the red keeps the label's own red,
		// blue and alpha.
		_redColor.g = 0; // 赤色の初期化

		// 残り10秒で点灯
		_animationStartTime = ValueData.TIME_LABEL_ANIMATION_STATRT_TIME;
		
		// アニメーションコンポーネントの初期化
		foreach (UITweener tweener in _animationList) {
			tweener.enabled = false;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(float time)
	{
		// ラベルの色と点滅開始の秒数を元に戻す
		_label.color = _normalColor;
		_animationStartTime = ValueData.TIME_LABEL_ANIMATION_STATRT_TIME;
		SetTime (time);
	}

	/// <summary>
	/// 時間の設定
	/// 
	/// 呼び出し元：
	/// GameManager
	/// </summary>
	/// <param name="time"></param>
	public void SetTime(float time)
	{
		// 時間をラベルに変換
		_label.text = time.ToString ("F2");
		
		// 残り時間が設定した時間以下なら、効果演出を開始する
		// 変数のアニメーションタイミングが正ならば、再生する
		if(time <= _animationStartTime && _animationStartTime > 0){
			// 文字色を赤色に変更
			_label.color = _redColor;
			// アニメーション
			foreach (UITweener tweener in _animationList) {
				tweener.enabled = true;
				tweener.ResetToBeginning ();
			}

			SEManager.Instance.PlaySE("SE_TimeCount");

			// アニメーション開始のタイミングを変更する
			_animationStartTime--;
		}
	}
}
