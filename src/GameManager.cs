/*
 * Central scene manager that adds the game state machine and attack director to its own GameObject
 * and exposes scene references such as the player, shadow projector and physics materials. It
 * routes effect and coin spawning to its pools, works out the end-of-game reward coins and
 * forwards coin and time queries to the PlayingGame state. GetCanControllPlayer combines the
 * current state, the remaining game time and that state's own flag, and EnemyManager and
 * TargetManager check it before acting.
 */
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
	private const float REWARD_COIN_RATE_AVERAGE = 6.0F;
	private const float REWARD_COIN_RATE_RAGE = 0.5F;

	[SerializeField]
	private EffectObjectPool _effectObjectPool;

	[SerializeField]
	private ShadowProjector _shadowProjector;

	[SerializeField]
	private CoinPool _coinPool;

	// 状態遷移用のステートマシン
	private GameStateMachine _stateMachine;

	// 攻撃演出のクラス
	private AttackDirector _attackDirector;

	// プレイヤー
	[SerializeField]
	private Player _player;

	// 敵の物理演出クラス
	[SerializeField]
	private PhysicMaterial _enemyPhysicMaterial;

	// 倒された敵の物理演出クラス
	[SerializeField]
	private PhysicMaterial _cadaverPhysicMaterial;

	// リワードコイン
	private int _rewardCoin;
	
	//ゲッター
	//影を落とすクラス
	public ShadowProjector ShadowProjector
	{
		get
		{
			return _shadowProjector;
		}
	}
	
	public GameStateMachine StateMachine
	{
		get { return _stateMachine; }
	}

	public AttackDirector AttackDirector
	{
		get { return _attackDirector; }
	}

	public Player Player
	{
		get { return _player; }
	}

	public PhysicMaterial EnemyPhysicMaterial
	{
		get { return _enemyPhysicMaterial; }
	}

	public PhysicMaterial CadaverPhysicMaterial
	{
		get { return _cadaverPhysicMaterial; }
	}

	public int RewardCoin
	{
		get
		{
			return _rewardCoin;
		}
	}

	/// <summary>
	/// 起動時呼ばれる
	/// </summary>
	void Awake()
	{
		// マネージャーは最初に呼ばれるので、ここが自分ではなく他のがいたら、調整してもらう必要がある
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		// ステートマシンの初期化
		_stateMachine = gameObject.AddComponent<GameStateMachine>();
		// 攻撃演出のクラスを生成
		_attackDirector = gameObject.AddComponent<AttackDirector>();
	}

	/// <summary>
	/// 毎フレーム呼ばれる
	/// </summary>
	void Update()
	{
		// 画面の向きを横向きで固定
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		//Android
		if (Application.platform == RuntimePlatform.Android)
		{
			// 戻るボタンもしくはホームボタンもしくはメニューボタンを押下時
			if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Menu))
			{
				// ゲーム終了
				Application.Quit();
				return;
			}
		}
	}

	/// <summary>
	/// エフェクトを取得
	/// </summary>
	/// <param name="effectName"></param>
	/// <param name="position"></param>
	/// <param name="rotation"></param>
	/// <returns></returns>
	public GameObject GetEffect(string effectName, Vector3 position, Quaternion rotation)
	{
		return _effectObjectPool.Get(effectName, position, rotation);
	}

	// リワードコインを計算
	public void CalcRewardCoin(int acquiredCoin)
	{
		// 0コインの時は計算しない(リワードなし)
		if (acquiredCoin == 0)
		{
			_rewardCoin = 0;
			return;
		}

		// リワード倍率を計算
		double rewardRate = UnityEngine.Random.Range(REWARD_COIN_RATE_AVERAGE - REWARD_COIN_RATE_RAGE, REWARD_COIN_RATE_AVERAGE + REWARD_COIN_RATE_RAGE);
		// リワードコインを計算
		_rewardCoin = Mathf.Min((int)(acquiredCoin * rewardRate), ValueData.COIN_MAX);
	}

	public void GenerateCoins(int price, Vector3 setPostion, bool isReward)
	{
		_coinPool.EnableCoins(price, setPostion, isReward);
	}

	public void AddAcquiredCoin(int coin)
	{
		((GameStatePlayingGame)_stateMachine.GetState(TypeData.GameStateType.PlayingGame)).AddAcquiredCoin(coin);
	}

	public int GetAcquiredCoin()
	{
		return ((GameStatePlayingGame)_stateMachine.GetState(TypeData.GameStateType.PlayingGame)).AcquiredCoin;
	}

	public float GetGameTime()
	{
		return ((GameStatePlayingGame)_stateMachine.GetState(TypeData.GameStateType.PlayingGame)).GameTime;
	}

	public int GetSerialCoinCount()
	{
		return ((GameStatePlayingGame)_stateMachine.GetState(TypeData.GameStateType.PlayingGame)).SerialCoinCount;
	}

	public bool GetCanControllPlayer()
	{
		if (_stateMachine.CurrentState != TypeData.GameStateType.PlayingGame)
		{
			return false;
		}
		// Time at or below zero blocks control even while still in PlayingGame.
		if (GetGameTime() <= 0.0F)
		{
			return false;
		}

		return ((GameStatePlayingGame)_stateMachine.GetState(TypeData.GameStateType.PlayingGame)).CanControllPlayer;
	}
}
