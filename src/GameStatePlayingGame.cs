/*
 * Runs one round of play. Enter resets the score, combo and timer, reinitialises the managers and
 * UI, then turns on the player and, after a delay, control and the game BGM. Execute counts the
 * timer down only while control is allowed and no item is in use, raises the BGM pitch in the last
 * ten seconds and clears the field at zero. It then waits for the player object to go inactive
 * before moving to Result. Exit passes the coin total to the reward calculation.
 */
using UnityEngine;

/// <summary>
/// ゲーム中へ移行するステート
/// </summary>
public class GameStatePlayingGame : BasicState
{
    private const float PLAYER_ACTIVE_DELAY = 0.2f;
    /// <summary>
    /// Control starts 1.3 seconds after Enter, which is 1.1 seconds after the player is activated.
    /// </summary>
    private const float GAME_START_DELAY = PLAYER_ACTIVE_DELAY + 1.1f;
    /// <summary>
    /// Seconds within which a next coin counts toward the combo.
    /// </summary>
    private const float SERIAL_COIN_LIMIT = 0.5f;

    private const float LAST_BGM_PITCH = 1.4f;
    private const float BGM_PTICH_MAX_TIME = 9.8f;

    /// <summary>獲得したコイン</summary>
    private int _acquiredCoin;
    /// <summary>獲得したコイン</summary>
    public int AcquiredCoin
    {
        get { return _acquiredCoin; }
    }

    /// <summary>プレイヤーを操作出来るか</summary>
    private bool _canControllPlayer;
    /// <summary>プレイヤーを操作出来るか</summary>
    public bool CanControllPlayer
    {
        get { return _canControllPlayer; }
    }
    /// <summary>ゲームタイム</summary>
    private float _gameTime;
    /// <summary>ゲームタイム</summary>
    public float GameTime
    {
        get { return _gameTime; }
    }

    /// <summary>連続でコインを獲得した回数</summary>
    private int _serialCoinCount;
    /// <summary>連続でコインを獲得した回数</summary>
    public int SerialCoinCount
    {
        get
        {
            return _serialCoinCount;
        }
    }

    /// <summary>連続でコインを獲得した回数を初期化する制限時間</summary>
    private float _serialCoinLimit;

    public override void Enter()
    {
        base.Enter();

        _acquiredCoin = 0;
        _serialCoinCount = 0;
        _serialCoinLimit = 0;

        _canControllPlayer = false;
        _gameTime = ValueData.GAME_TIME;

        // Gravity goes back to its base value before the delayed scaling, so later rounds do not
        // multiply an already scaled value.
        Physics.gravity = ValueData.GRAVITY;
        var player = GameManager.Instance.Player;

        EnemyManager.Instance.Init();
        ItemManager.Instance.Init();

        PlayingGameUIManger.Instance.CoinLabel.SetValue(_acquiredCoin);
        PlayingGameUIManger.Instance.TimeLabel.Init(_gameTime);
        CommonUIManager.Instance.ChangeUI(TypeData.UIType.PlayingGame);

        GameManager.Instance.ShadowProjector.Init();

        // The player is activated shortly after entry, but it is not controllable yet.
        StartCoroutine(this.DelayMethod(PLAYER_ACTIVE_DELAY, () =>
        {
            player.gameObject.SetActive(true);
            player.GameStart();
        }));

        StartCoroutine(this.DelayMethod(GAME_START_DELAY, () =>
        {
            // Gravity scales with the speed status relative to the default of 5, so a speed of 7.5
            // gives 1.5 times gravity and the default leaves it unchanged.
            Physics.gravity *= player.Status.StatusDic[TypeData.StatusType.Speed] / GameDataKeyAndDefult.SPEED_DEFULT;
            _canControllPlayer = true;
            //BGM開始
            BGMManager.Instance.PlayBGM("BGM_Game", BGMManager.BGM_FADE_SPEED_RATE_HIGH);
        }));
    }

    public override void Execute()
    {
        base.Execute();

        // Once time has run out, each frame waits here while the player object is still active,
        // and the change to Result happens on the first frame it is not.
        if (_gameTime == 0)
        {
            if (GameManager.Instance.Player.gameObject.activeSelf)
            {
                return;
            }
            GameManager.Instance.StateMachine.ChangeState(TypeData.GameStateType.Result);
            return;
        }

        // Before control starts, or while an item is in use, neither the timer nor the combo
        // window moves.
        if (!_canControllPlayer)
        {
            return;
        }

        if (ItemManager.Instance.IsUsingItem)
        {
            return;
        }

        //制限時間の更新
        _serialCoinLimit = Mathf.Max(_serialCoinLimit - Time.deltaTime, 0);

        // When the window has run out, the combo count drops to zero.
        if (_serialCoinLimit == 0)
        {
            _serialCoinCount = 0;
        }

        // The clamp lets the timer land on exactly 0, which both zero checks rely on.
        _gameTime = Mathf.Max(0, _gameTime - Time.deltaTime);
        PlayingGameUIManger.Instance.TimeLabel.SetTime(_gameTime);
        if (_gameTime < 10f)
        {
            var time = (10f - _gameTime);
            // Pitch climbs from 1 at 10 seconds left to 1.4 when 9.8 of them have passed, then
            // holds; at 5.1 seconds left it is 1.2.
            var pitch = 1f + (LAST_BGM_PITCH - 1f) * time / BGM_PTICH_MAX_TIME;
            pitch = Mathf.Min(pitch, LAST_BGM_PITCH);
            BGMManager.Instance.ChangePitch(pitch);
        }

        // This cleanup runs only on the frame the timer reaches zero, because from the next frame
        // on the first check returns early.
        if (_gameTime == 0)
        {
            //敵を削除
            EnemyManager.Instance.RemoveAllEnemy();
            ItemManager.Instance.RemoveItem();
            TargetManager.Instance.DeleteAllTarget();
            BGMManager.Instance.FadeOutBGM(BGMManager.BGM_FADE_SPEED_RATE_HIGH);

            //プレイヤーの動きを停止
            GameManager.Instance.Player.GameEnd();

            StartCoroutine(this.DelayMethod(0.05f, SendScore));
        }
    }

    public void AddAcquiredCoin(int coin)
    {
        // The total is capped at COIN_MAX.
        _acquiredCoin = Mathf.Min(_acquiredCoin + coin, ValueData.COIN_MAX);
        PlayingGameUIManger.Instance.CoinLabel.UpdateValue(_acquiredCoin);

        // Only a coin that arrives while the window is still open adds to the combo. For example,
        // a first coin leaves the count at 0 and opens 0.5 s, and a second coin 0.3 s later finds
        // 0.2 left and makes the count 1.
        if (_serialCoinLimit != 0)
        {
            _serialCoinCount++;
        }

        _serialCoinLimit = SERIAL_COIN_LIMIT;
    }

    /// <summary>
    /// ランキングを送る
    /// </summary>
    private void SendScore()
    {
        RankingManager.Instance.SendRanking(SettingValue.RankingType.HighScore, _acquiredCoin);
    }

    public override void Exit()
    {
        base.Exit();
        // The reward is computed from the final coin total on leaving the state.
        GameManager.Instance.CalcRewardCoin(_acquiredCoin);
    }
}
