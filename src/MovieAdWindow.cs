/*
 * Offers a reward-coin video ad on the result screen, and only when MovieAdManager can play and
 * the reward is positive. UpdateUI rechecks this on each call, and after the window opens the next
 * two calls skip the offer. Pressing the ad button starts playback and closes the window.
 * MovieAdManager's finished event then, on success, spawns the stored reward coins after a
 * one-second delay.
 */
using UnityEngine;
using static TypeData;

public class MovieAdWindow : Window
{
	private const int VIEW_CALL_COUNT = 3;			// 動画広告再生の確認を出す間隔(3回に1回)

	[SerializeField] private UIButton _adButton;
	[SerializeField] private UILabel _rewordLabel;	// 次プレイ時に所持できるコイン数
	private int _rewordCoin;

	private static readonly Vector3 REWARD_COIN_POSITION = new Vector3 (6.0f, -1.0f, 0.3f);

	[SerializeField] private TweenPosition _viewAnimation;
	private int _callCount;		// 動画再生機能のコール数

	void Awake ()
	{
		EventDelegate.Add (_adButton.onClick, OnAdButton);
		
		// 閉じた状態で初期化
		SoonClose();
	}

	void Start ()
	{
		// 動画の再生を終了した時に動く処理を追加する
		MovieAdManager.Instance.OnFinishedPlaying += OnFinishedPlaying;
	}
	
	/// <summary>
	/// 動画広告ウィンドウのUI状態更新
	/// 
	/// 呼び出し元
	/// ResultUIManager
	/// </summary>
	public void UpdateUI()
	{
		// 報酬のコイン数を取得
		_rewordCoin = GameManager.Instance.RewardCoin;

		// コール数を減らし、0以下なら表示対象とする
		_callCount--;
		// _callCount starts at 0, so the first call drops it to -1 and qualifies. Once the window
		// is shown it is reset to 3, so the next two calls reach 2 and 1 and skip, and the third
		// reaches 0 again.
		bool isOpenWindow = _callCount <= 0;

		// 条件で確認ウィンドウの出力可能にする
		isOpenWindow = isOpenWindow ? MovieAdManager.Instance.CanPlay() : isOpenWindow;
		isOpenWindow = isOpenWindow ? _rewordCoin > 0 : isOpenWindow;
		if (isOpenWindow) {
			_callCount = VIEW_CALL_COUNT;

			// ウィンドウを表示する
			SoonOpen ();

			// 広告ボタンを有効にする
			_adButton.enabled = true;

			string suffix = "Coins";
			if (CommonUIManager.Instance.GetLanguageType () == LanguageType.Japanese) {
				suffix = "コイン";
			}
			// _rewordCoin is positive here, so the "#,#" format never yields an empty string. For
			// example, 12500 becomes 12,500 where the culture groups with commas.
			_rewordLabel.text = string.Format ("{0:#,#}", _rewordCoin) + " " + suffix;

			// 再生成した際は、広告のボタンを下から出す
			_adButton.transform.position = _viewAnimation.from;
			_viewAnimation.enabled = true;
			_viewAnimation.ResetToBeginning ();
		}else {
			// 条件を満たさなければ、閉じる
			SoonClose();
		}
	}

	/// <summary>
	/// 動画の再生を開始
	/// </summary>
	void OnAdButton()
	{
		// 動画コンポーネントに再生を指示します
		MovieAdManager.Instance.Play ();

		_adButton.enabled = false;
		
		Close ();
	}
	
	/// <summary>
	/// 再生終了時の処理
	/// </summary>
	/// <param name="isSuccess">If set to <c>true</c> is success.</param>
	private void OnFinishedPlaying (bool isSuccess)
	{
		if (! isSuccess) {
			return;
		}

		// すぐにコインを出現させると、広告前の状態と比較してしまう
		// 画面全体に描写が行われるため、すこし待つことで正しい画面の描写を行う
		StartCoroutine (MonoBehaviorExtentsion.DelayMethod (this, 1.0f, () => {
			GameManager.Instance.GenerateCoins (_rewordCoin, REWARD_COIN_POSITION, true);
			SEManager.Instance.PlaySE ("SE_Reword");
		}));
	}
}
