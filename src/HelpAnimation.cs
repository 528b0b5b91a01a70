/*
 * Plays a looping help demonstration while the game is in the ShowHelp state. After a black
 * overlay fades out, a finger moves between the configured points, and on each arrival it presses
 * and animates the matching target. Update drives a timer through three finger states
 * (InitialDelay, Move, Releasing), and Init resets the finger and targets each time the path is
 * finished. A mouse click during the demonstration moves the game to PlayingGame, and leaving
 * ShowHelp disables the component.
 */
using UnityEngine;
using System.Collections.Generic;
using static TypeData;

public class HelpAnimation : MonoBehaviour
{
	[SerializeField] private UISprite _blackFront;
	private enum FingerState{ InitialDelay, Move, Releasing };
	[SerializeField] private GameObject _finger;
	[SerializeField] private GameObject _tappedFinger;
	[SerializeField] private GameObject _releasingFinger;
	private FingerState _fingerState;
	[SerializeField] private List<Vector3> _movePointList;
	[SerializeField] private List<GameObject> _targetList;

	private bool _isPlayingAnimation;
	private float _time;
	private const float MOVE_TIME = 0.8f;		// 移動時間
	private const float RELEASING_TIME = 0.8f;	// 押している時間
	private static readonly Vector3 TARGET_SCALE_DOWN_RATE = new Vector3 (0.8f, 0.8f, 0.8f);
	private const float TARGET_ANIMATION_TIME = 0.1f;
	private static readonly Quaternion TARGET_CHANGE_ROTATION = Quaternion.Euler (0, 0, -90);
	/// <summary>
	/// Index of the point the finger is heading to. Point 0 is the start, so target _movePointNo -
	/// 1 belongs to the move that ended at point _movePointNo.
	/// </summary>
	private int _movePointNo = 1;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// 黒い幕を消します
		_blackFront.alpha = 1.0f;
		TweenAlpha tweenBlackFront = TweenAlpha.Begin(_blackFront.gameObject, 0.5f, 0.0f);
		// The overlay stays fully opaque for 2.5 seconds, then fades over 0.5 seconds. Only when
		// that tween finishes does _isPlayingAnimation let Update run the finger.
		tweenBlackFront.delay = 2.5f;
		EventDelegate.Add (tweenBlackFront.onFinished, () => _isPlayingAnimation = true);

		// 指の状態の初期化
		_tappedFinger.SetActive (false);
		_releasingFinger.SetActive (false);

		Init ();
	}

	/// <summary>
	/// 再初期化
	/// </summary>
	private void Init()
	{
		_finger.transform.localPosition = _movePointList [0];
		_movePointNo = 1;

		foreach (GameObject target in _targetList) {
			target.SetActive (false);
			target.transform.localScale = Vector3.one;
			target.transform.rotation = Quaternion.identity;
			target.GetComponent<UISprite> ().color = Color.green;
		}
	}

	/// <summary>
	/// 特定の状況下で更新処理
	/// </summary>
	void Update()
	{
		// ヘルプ中以外になれば、コンポーネントを無効にする
		if (GameManager.Instance.StateMachine.CurrentState != GameStateType.ShowHelp) {
			enabled = false;
			return;
		}

		// まだゲーム中でなければ、処理しない
		if (!_isPlayingAnimation) {
			return;
		}

		// ゲーム中にクリックしたら、ゲームがプレイ状態に移行し、演出終了
		if (Input.GetMouseButtonDown (0)) {
			SEManager.Instance.PlaySE ("SE_Button");
			GameManager.Instance.StateMachine.ChangeState (GameStateType.PlayingGame);
		}

		// 経過時間更新
		_time = Mathf.Max (_time - Time.deltaTime, 0);

		float rate;

		// 移動中
		if (_fingerState == FingerState.Move) {
			rate = _time / MOVE_TIME;
			// Linear blend from the previous point to the next one. With MOVE_TIME 0.8 and 0.2 s
			// left, rate is 0.25, so the finger sits three quarters of the way to the next point.
			_finger.transform.localPosition = rate * _movePointList [_movePointNo - 1] + (1 - rate) * _movePointList [_movePointNo];
		}

		// 押していない指画像の決定		
		_tappedFinger.SetActive (_fingerState == FingerState.Move);
		_releasingFinger.SetActive   (_fingerState == FingerState.Releasing);

		// 状態切替
		// 待機中もしくは離し中の場合
		// 移動中の場合
		if (_time <= 0) {
			// 離し中から移動の場合は位置更新
			if (_fingerState == FingerState.Releasing) {
				_movePointNo++;
				// 移動することが完了すれば、最初に戻る
				if (_movePointNo == _movePointList.Count) {
					// Reaching the list's count means the last point has been passed. Init puts
					// the finger back on point 0 and hides every target, and the Releasing-to-Move
					// switch below then starts the first move again.
					Init ();
				}
			}

			// 移動
			if (_fingerState == FingerState.InitialDelay || _fingerState == FingerState.Releasing) {
				_fingerState = FingerState.Move;
				_time = MOVE_TIME;
			}
			// 離し中
			else if (_fingerState == FingerState.Move) {
				_fingerState = FingerState.Releasing;
				_time = RELEASING_TIME;

				// ターゲットのアニメーションに変更
				_targetList[_movePointNo - 1].SetActive (true);

				Color endColor = Color.red;
				// The target belonging to the final point turns yellow instead of red.
				if (_movePointNo == _targetList.Count) {
					endColor = Color.yellow;
				}

				TweenColor.Begin (_targetList[_movePointNo - 1], TARGET_ANIMATION_TIME, endColor);
				TweenScale.Begin (_targetList[_movePointNo - 1], TARGET_ANIMATION_TIME, TARGET_SCALE_DOWN_RATE);
				TweenRotation.Begin (_targetList[_movePointNo - 1], TARGET_ANIMATION_TIME, TARGET_CHANGE_ROTATION);
			}
		}
	}
}
