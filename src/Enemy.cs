/*
 * A pooled enemy that takes hits, loses HP and, at zero HP, flies off and removes itself after a
 * delay. Init resets it each time the pool hands it out. HitAttack applies damage and picks the
 * Damage or Death clip, and on a kill it stores a knockback force that EndHitStop adds once the
 * inherited hit stop ends. FixedUpdate damps a living enemy's motion and adds custom gravity when
 * enabled. Removal goes through EnemyManager after a death effect.
 */
using UnityEngine;

public class Enemy : Character
{
    #region 定数
    // 吹き飛ばす力量の係数
    private const float FORCE_POWER_RATE = 2.0f; // ダメージ / (initialHP / FORCE_POWER_RATE)
    private const float FORCE_POWER_RATE_MIN = 0.1f;
    private const float FORCE_POWER_RATE_MAX = 15f;

    // 破壊発動まで時間
    private const float DESTORY_LIMIT = 1.0f;
    #endregion

    #region インスペクタ割り当て用変数
    [SerializeField]
    private Collider _collider;
    [SerializeField] 
    private bool _useGravity = false;
    #endregion

    #region フィールド
    /// <summary>
    /// Pool name passed to Init; also the key for the HP lookup in EnemyData.
    /// </summary>
    private string _enemyKey;               //オブジェクト管理する上での名前
    private AnimationType _currentAniamation;

    /// <summary>
    /// 敵のアニメーションの種類
    /// </summary>
    private enum AnimationType
    {
        // 立ち
        Idle,

        // ダメージ
        Damage,

        // 死
        Death,
    };

    [SerializeField] 
    private GameObject _center;

    // 物理演算用
    private Vector3 _forcePower;         // 吹き飛び時の力量

    // 状態
    private bool _isAlive = true;          // 生きているかどうか？

    // HP
    private float _initialHP = 1f;
    private float _currentHP = 1f;

    // アニメーション
    private int _lastAttackAnimationNo = -1;

    #region プロパティ
    public string EnemyKey { get { return _enemyKey; } }
    public bool IsAlive { get { return _isAlive; } }

    /// <summary>
    /// Falls back to the enemy's own object when no center is assigned; AttackDirector spawns hit
    /// effects at this position.
    /// </summary>
    public GameObject Center
    {
        get 
        { 
            if (_center)  return _center;
            return this.gameObject;
        }
    }

    public float InitialHP { get { return _initialHP; } }
    public float CurrentHP
    {
        get { return _currentHP; }
    }
    #endregion
    #endregion


    #region 準備
    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="enemyKey">敵の管理用キー</param>
    public void Init(string enemyKey)
    {
        // 敵のキー
        this._enemyKey = enemyKey;

        // HP設定
        _initialHP = EnemyData.GetHP(_enemyKey);
        _currentHP = _initialHP;

        // アニメーション
        _currentAniamation = AnimationType.Idle;
        // A zero-length crossfade plus a time reset snaps a reused enemy straight to Idle from its
        // first frame instead of any clip left over from its last life.
        _animation.CrossFade(_currentAniamation.ToString(), 0f);
        this._animation[_currentAniamation.ToString()].time = 0;

        // Rigidbodyの初期化
        _rigidbody.useGravity = false;
        _rigidbody.velocity = Vector3.zero;
        _forcePower = Vector3.zero;
        // A kill swaps in CadaverPhysicMaterial, so the living material is restored on every
        // reuse.
        _collider.material = GameManager.Instance.EnemyPhysicMaterial;

        // -1 matches no attack number, so the first hit after reuse always passes the
        // invincibility check in HitAttack.
        _lastAttackAnimationNo = -1; // アニメーションが攻撃モーションでない番号

        _isAlive = true;
    }
    #endregion


    #region ヒットストップ処理
    /// <summary>
    /// ヒットストップ終了処理
    /// </summary>
    protected override void EndHitStop()
    {
        // The base restores the saved velocity and turns kinematic off first; a force added to a
        // kinematic body has no effect. _forcePower stays zero until a killing hit sets it.
        base.EndHitStop();

        //　敵の吹き飛ぶ処理
        this.gameObject.GetComponent<Rigidbody>().AddForce(_forcePower);
    }
    #endregion

    #region 対象の破壊
    private void DestroySelf()
    {
        // このオブジェクトを削除
        PlayDestroyEffect();
        EnemyManager.Instance.DestoryEnemy(this.gameObject);
    }

    /// <summary>
    /// 死亡エフェクトを発生させる
    /// </summary>
    private void PlayDestroyEffect()
    {
        // Only x follows the enemy; y and z stay zero, so the effect appears below the enemy at y
        // = 0.
        Vector3 position = Vector3.zero;
        position.x = this.transform.position.x;
        GameManager.Instance.GetEffect("Destory", position, Quaternion.Euler(0, 0, -90));
        SEManager.Instance.PlaySE("SE_Destory");
    }
    #endregion

    #region 更新処理

    protected override void Update()
    {
        base.Update(); // ヒットストップの更新がないと、このオブジェクト自体が止まらない

        if (_currentAniamation == Enemy.AnimationType.Damage && _isAlive == true)
        {
            // Damage returns to Idle 0.3 s before its scaled end: a 1.0 s clip at speed 1 switches
            // once its time passes 0.7.
            float time = _animation[_currentAniamation.ToString()].length *
                _animation[_currentAniamation.ToString()].speed - 0.3f;
            if (_animation[_currentAniamation.ToString()].time > time)
            {
                _currentAniamation = AnimationType.Idle;
                _animation.CrossFade(_currentAniamation.ToString(), 0.2f);
            }
        }
    }

    private void FixedUpdate()
    {
        // 生きている時は減速していく
        if (_isAlive)
        {
            Vector3 velocity = _rigidbody.velocity;
            // A living enemy keeps 80% of its velocity each physics step. With custom gravity, y
            // is kept so falling is not damped.
            velocity *= 0.8f;
            if (_useGravity)
            {
                velocity.y = _rigidbody.velocity.y;
            }
            _rigidbody.velocity = velocity;
        }

        // 重力沿わせる
        if (_useGravity)
        {
            // Applied as acceleration, so mass does not matter. It runs every step, dead or alive.
            _rigidbody.AddForce(ValueData.GRAVITY, ForceMode.Acceleration);
        }
    }
    #endregion


    #region 攻撃時の処理
    /// <summary>
    /// 攻撃時に呼ばれる処理
    /// </summary>
    /// <param name="animationNo">プレイヤーのアニメーション番号</param>
    /// <param name="forcePower">飛ばす力</param>
    /// <param name="damage">プレイヤーの攻撃力</param>
    public bool HitAttack(int animationNo, Vector3 forcePower, float damage)
    {
        // Dead enemies ignore hits; false tells the caller that no damage landed.
        if (!_isAlive)
        {
            return false;
        }

        // 無敵処理
        if (_lastAttackAnimationNo == animationNo)
        {
            return false;
        }
        
        // HPの減算(0 以下にならない)
        _currentHP = Mathf.Max(_currentHP - damage, 0);

        // やっつけた時
        if (_currentHP == 0f) 
        {
            // Knockback scales with the share of max HP in the killing blow: initialHP 10 and
            // damage 5 give 2*5/10 = 1.0. Damage 100 gives 20, clamped to 15.
            float forcePowerRate = FORCE_POWER_RATE * damage / _initialHP;
            forcePowerRate = Mathf.Clamp(forcePowerRate, FORCE_POWER_RATE_MIN, FORCE_POWER_RATE_MAX);

            // 飛ばす力調整
            this._forcePower = forcePower * forcePowerRate; 

            // 死亡演出開始
            _isAlive = false;
            
            // タゲリストから除外
            TargetManager.Instance.DeleteTargetFromEnemy(this);

            // 物理マテリアル変える
            _collider.material = GameManager.Instance.CadaverPhysicMaterial;

            // 一定時間後に破壊
            StartCoroutine(MonoBehaviorExtentsion.DelayMethod(this, DESTORY_LIMIT, DestroySelf));
        }
        
        // アニメーション設定
        if (!_isAlive)
        {
            _currentAniamation = AnimationType.Death;   // 死亡演出
            _animation.CrossFade(_currentAniamation.ToString(), 0f);
        }
        else if (_currentAniamation != AnimationType.Damage)
        {
            _currentAniamation = AnimationType.Damage;  // とりあえずダメージアニメーション
            _animation.CrossFade(_currentAniamation.ToString(), 0f);
        }

        // Restarts the current clip from frame zero, for Death and for a repeated Damage alike.
        _animation[_currentAniamation.ToString()].time = 0;
        _lastAttackAnimationNo = animationNo;
        
        return true;
    }
    #endregion

    /// <summary>
    /// 飛ばして即削除
    /// </summary>
    public void MomentarilyDestory()
    {
        // OnTriggerStay in EnemyDestroyer can call this every physics step; this guard runs the
        // removal only once.
        if (!_isAlive) return;

        // No knockback is stored on this path and the material is not swapped; removal follows
        // after 0.4 s.
        _currentAniamation = AnimationType.Death;
        _animation.CrossFade(_currentAniamation.ToString(), 0f);

        _isAlive = false;

        // タゲリストから除外
        TargetManager.Instance.DeleteTargetFromEnemy(this);

        // 一定時間後に破壊
        StartCoroutine(MonoBehaviorExtentsion.DelayMethod(this, 0.4f, DestroySelf));
    }

    #region アニメーション
    /// <summary>
    /// 現在再生しているアニメーション名を取得
    /// </summary>
    protected override string GetCurrentAnimationName()
    {
        // Character saves and restores this clip's time around a hit stop.
        return _currentAniamation.ToString();
    }
    #endregion
}
