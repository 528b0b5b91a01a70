/*
 * The player character. Start adds its helper components. While no hit stop is running, each frame
 * runs them in a fixed order: status, target info, an action chosen by PlayerActionDetector,
 * movement, the animation change, then the sword. GameStart resets those helpers and launches the
 * player with a force. GameEnd waits out any landing recoil and then sends the player upward with
 * gravity off.
 */
using UnityEngine;

public class Player : Character
{
    // ゲーム終了時の猶予
    private const float GAME_END_DELAY = 0.6f;

    /// <summary>
    /// GameStart places the player here before applying INITIAL_ADD_FORCE.
    /// </summary>
    private static readonly Vector3 INITIAL_POSITION = new Vector3(-6f, 1f, 0.3f);
    private static readonly Vector3 INITIAL_ADD_FORCE = new Vector3(480f, 400f, 0f); 
    private static readonly Vector3 LAST_ADD_FORCE = new Vector3(0f, 600f, 0f); 

    [SerializeField]
    private Sword _sword;
    public Sword Sword { get { return _sword; } }

    private TargetHolder _targetHolder;
    public TargetHolder TargetHolder { get { return _targetHolder; } }

    private PlayerStatus _status;
    public PlayerStatus Status { get { return _status; } }

    private PlayerAnimation _playerAnimation;
    public PlayerAnimation PlayerAnimation { get { return _playerAnimation; } }

    private PlayerAction _playerAction;
    public PlayerAction PlayerAction { get { return _playerAction; } }

    private float _gameEndDelay;

    
    protected override void Awake()
    {
        base.Awake();
        // The sword gets its owner in Awake, which runs before any Start or Update that could use
        // it.
        _sword.SetPlayer(this);
    }

    private void Start()
    {
        // AddComponent runs each new component's Awake at once. PlayerAnimation and PlayerAction
        // read Status.StatusDic there, so PlayerStatus must be added and assigned before them.
        _targetHolder = gameObject.AddComponent<TargetHolder> ();
        _status = gameObject.AddComponent<PlayerStatus> ();
        _playerAnimation = gameObject.AddComponent<PlayerAnimation> ();
        _playerAction = gameObject.AddComponent<PlayerAction> ();
    }


    protected override void Update()
    {
        // The base counts down the hit stop before the check below reads it.
        base.Update();

        //ヒットストップ中は、なにも処理をしない
        if (IsPlayingHitStop)
        {
            // While frozen, the recoil timer, movement and sword all pause too.
            return;
        }

        // ステータス更新
        _status.UpdateStatus();

        // 情報更新
        _targetHolder.UpdateInfo();

        // 行動決定
        PlayerAnimation.AnimationType type = PlayerActionDetector.DetermineAction(this); // アニメーション決定
        // Run sees the chosen type, but CurrentAnimation still holds last frame's animation until
        // ChangeAnimation below.
        _playerAction.Run(type); // 移動処理

        // アニメーション開始
        _playerAnimation.ChangeAnimation(type);

        // 攻撃
        _sword.UpdateState();
    }

    #region アニメーション(Animation以外の処理も含む)
    /// <summary>
	/// 現在再生しているアニメーション名を取得
	/// </summary>
    protected override string GetCurrentAnimationName()
    {
        // Character stores this clip's time when a hit stop starts and resumes it afterwards.
        return _playerAnimation.CurrentAnimation.ToString();
    }
    #endregion

    #region ゲーム開始/終了
    public void GameStart()
    {
        // Each game starts with the full 0.6 s grace before the final launch.
        _gameEndDelay = GAME_END_DELAY;
        _status.Init();
        transform.position = INITIAL_POSITION;
        _rigidbody.velocity = Vector3.zero;
        // Unlike enemies, the player uses Unity's built-in gravity during play.
        _rigidbody.useGravity = true;
        _rigidbody.AddForce(INITIAL_ADD_FORCE);

        // アニメーション
        _playerAnimation.Init();
        // PlayerAnimation.Init leaves the player in Idle, so this is a real change that plays the
        // jump effect and sound.
        _playerAnimation.ChangeAnimation(PlayerAnimation.AnimationType.Jump);
        _sword.Init();

        // アクション
        _playerAction.Init();

        // 影生成
        GameManager.Instance.ShadowProjector.SetShadowTarget(this.gameObject);
    }

    public void GameEnd()
    {
        // のけぞり中は少し待ってから再判定する
        // 待った分だけ猶予を減らす
        if (_status.isLandingRecoil)
        {
            // Each retry comes 0.1 s later and takes 0.1 off the grace. A recoil that ends after
            // three retries leaves 0.6 - 0.3 = 0.3 s.
            _gameEndDelay = Mathf.Max(_gameEndDelay - 0.1f, 0f);
            StartCoroutine(MonoBehaviorExtentsion.DelayMethod(this, 0.1f, GameEnd));
            return;
        }

        StartCoroutine(MonoBehaviorExtentsion.DelayMethod(this, _gameEndDelay, () =>
        {
            // 上に飛ばす
            _rigidbody.AddForce(LAST_ADD_FORCE);
            // Gravity goes off after the push so the player keeps rising.
            _rigidbody.useGravity = false;

            _playerAnimation.ChangeAnimation(PlayerAnimation.AnimationType.Jump);
        }));
    }
    #endregion
}
