/*
 * Drives the result screen: on Start it wires the menu buttons, shows this run's coins against the
 * previous high score, saves the new high score, and refreshes the high score, held coins, rank
 * and power-up glow. UpdateTopLabelUI can be called again later to animate the top labels to
 * freshly saved values.
 */
using UnityEngine;

public class ResultUIManager : SingletonMonoBehaviour<ResultUIManager>
{
	// UIクラス
	[SerializeField]
	private CountUpLabel _highScoreLabel;

	[SerializeField]
	private RankLabel _rankLabel;

	[SerializeField]
	private CountUpLabel _coinLabel;

	[SerializeField]
	private ResultLabel _resultLabel;

	[SerializeField]
	private GameObject _powerUpButtonGlow;

	[SerializeField]
	private MovieAdWindow _movieAdWindow;

	[SerializeField]
	private GameObject _retryButton;
	[SerializeField]
	private GameObject _devButton;
	[SerializeField]
	private GameObject _settingButton;
	[SerializeField]
	private GameObject _rankingButton;
	[SerializeField]
	private GameObject _powerUpButton;
	[SerializeField]
	private GameObject _shareButton;
	
	
	public CountUpLabel HighScoreLabel
	{
		get { return _highScoreLabel; }
	}

	public RankLabel RankLabel
	{
		get { return _rankLabel; }
	}

	public CountUpLabel CoinLabel
	{
		get { return _coinLabel; }
	}

	public ResultLabel ResultLabel
	{
		get { return _resultLabel; }
	}

	public MovieAdWindow MovieAdWindow
	{
		get { return _movieAdWindow; }
	}
	
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		_highScoreLabel.Init("{0:#,#}");
		_rankLabel.Init("{0:#,#}");
		_coinLabel.Init("{0:#,#}");
	}

	// メニュー画面によって遷移するシーンが異なるので登録
	void Start()
	{
		// Clicks on each button are routed to the private handlers below.
		EventDelegate.Add(_retryButton.GetComponent<UIButton>().onClick, Retry);
		EventDelegate.Add(_devButton.GetComponent<UIButton>().onClick, ShowDevelop);
		EventDelegate.Add(_settingButton.GetComponent<UIButton>().onClick, ShowSetting);
		EventDelegate.Add(_rankingButton.GetComponent<UIButton>().onClick, ShowRanking);
		EventDelegate.Add(_powerUpButton.GetComponent<UIButton>().onClick, ShowPowerUp);
		EventDelegate.Add(_shareButton.GetComponent<UIButton>().onClick, Share);

		// UpdateResultLabel must run first: with 500 stored and 700 earned, the result label gets
		// 700 against 500, the save raises the record to 700, and the top labels then load 700.
		UpdateResultLabel();
		UpdateTopLabelUI(false);
		_rankLabel.UpdateRank();
	}

	public void UpdateResultLabel()
	{
		int acquiredCoin = GameManager.Instance.GetAcquiredCoin();
		int highScore = GameDataManager.Instance.LoadHighScore();

		_resultLabel.Init(acquiredCoin, highScore);

		GameDataManager.Instance.SaveHighScore(acquiredCoin);
	}

	public void UpdateTopLabelUI(bool isEnabledCountUp)
	{

		int highScore = GameDataManager.Instance.LoadHighScore();
		int coin = GameDataManager.Instance.LoadHaveCoin();

		// Only the animated path updates the rank; Start updates it itself after calling this with
		// false.
		if (true == isEnabledCountUp)
		{
			_highScoreLabel.UpdateValue(highScore);
			_coinLabel.UpdateValue(coin);
			_rankLabel.UpdateRank();
		}
		else
		{
			_highScoreLabel.SetValue(highScore);
			_coinLabel.SetValue(coin);
		}

		UpdatePowerUpButton();
	}

	public void UpdatePowerUpButton()
	{
		// パワーアップ可能かを取得
		PowerUpWindow powerUpWindow = (PowerUpWindow)(CommonUIManager.Instance.WindowDict[TypeData.UIType.PowerUp]);
		powerUpWindow.UpdateUI();
		bool canPowerUp = powerUpWindow.CanPowerUp();
		_powerUpButtonGlow.SetActive(canPowerUp);
	}

	/// <summary>
	/// リトライ
	/// </summary>
	void Retry()
	{
		GameManager.Instance.StateMachine.ChangeState(TypeData.GameStateType.PlayingGame);
	}

	// 開発画面を開く
	void ShowDevelop()
	{
		CommonUIManager.Instance.ChangeUI(TypeData.UIType.Develop);
	}

	// 設定画面を開く
	private void ShowSetting()
	{
		CommonUIManager.Instance.ChangeUI(TypeData.UIType.Setting);
	}

	// ランキングを開く
	void ShowRanking()
	{
		// A player who never set a name and still has the name NoName goes to the name input
		// window instead of the ranking.
		if (!SettingDataManager.Instance.LoadIsSettingUserName() && SettingDataManager.Instance.LoadUserName() == "NoName")
		{
			CommonUIManager.Instance.ChangeUI(TypeData.UIType.UserNameInput);
			CommonUIManager.Instance.WindowDict[TypeData.UIType.UserNameInput].GetComponentInChildren<UserNameInput>().UpdateUI();
			return;
		}
		RankingManager.Instance.ShowRanking();
	}

	// シェア
	void Share()
	{
		// ツイートする
		SocialManager.Instance.Share(_resultLabel.GetText(), true);
	}

	// パワーアップ画面を開く
	void ShowPowerUp()
	{
		CommonUIManager.Instance.ChangeUI(TypeData.UIType.PowerUp);
	}
}
