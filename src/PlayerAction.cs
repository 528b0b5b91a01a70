/*
 * Moves and turns the player; Player.Update calls Run each frame. Outside attacks, the player
 * faces along its x velocity and moves toward the target point at the Speed stat. During attacks,
 * horizontal motion is cancelled, the player turns toward the targeted enemy and slides along x to
 * close the gap to the sword range of the current animation. PlayerActionDetector also uses
 * GetDistanceRate to choose jumps.
 */
using UnityEngine;

public class PlayerAction : MonoBehaviour
{
    #region 変数
    /// <summary>
    /// Fraction of the remaining turn covered each frame, so turning speed depends on frame rate.
    /// </summary>
    private const float ROTATION_LERP_RATE = 0.6f;
    private const float ROTATION_VELOCITY_BORDER = 1f;
    private const float DISTANCE_Y_MIN = 0.5f;
    private const float DISTANCE_RATE_Y_MIN = 0.3f;

    private Player _player;
    /// <summary>
    /// Speed stat cached by Init; Move scales the unit direction by it.
    /// </summary>
    private float _spd = 1f;

    private static float ATTACK_POSITION_ADJUST_RATE = 0.1f;
    
    /// <summary>
	/// 初期化処理
	/// </summary>
	/// <remarks>事前に実施する順番を指定するために Awake() に実施</remarks>
	private void Awake()
	{
        _player = this.GetComponent<Player>();
        // This runs inside AddComponent with the default stats; GameStart calls Init again after
        // PlayerStatus loads saved values.
        Init();
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
    public void Init()
    {
        _spd = _player.Status.StatusDic[TypeData.StatusType.Speed];
    }
    #endregion


    #region 移動と方向
    /// <summary>
    /// 移動処理
    /// </summary>
    /// <param name="actionType"></param>
    public void Run(PlayerAnimation.AnimationType actionType)
    {
        // 攻撃中に移動させない
        if (_player.PlayerAnimation.IsAttacking) 
        {
            // Cancels x and z but keeps y, so gravity still pulls an attacking player down.
            Vector3 velocity = Vector3.zero;
            velocity.y = _player.Rigidbody.velocity.y; // 下移動はさせる
            _player.Rigidbody.velocity = velocity;
        }
        
        // 攻撃時専用移動
        if (_player.PlayerAnimation.IsAttacking)
        {
            AttackRotate();
        }
        else
        {
            Rotate();
        }

        // ターゲットがいないときにムーブさせない
        if (!_player.TargetHolder.Target) { return; }

        if (actionType == PlayerAnimation.AnimationType.Idle) return;
        
        // 攻撃時は自動で移動させる
        if (_player.PlayerAnimation.IsAttacking)
        {
            AttackMove();
        }
        else
        {
            Move();
        }
    }

    /// <summary>
    /// Player移動処理のローテーション処理
    /// </summary>
    private void Rotate()
    {
        // スピードから見て回転方向取得
        float direction = Mathf.Sign(_player.Rigidbody.velocity.x); // 向いて欲しい方向 +1=X+方向、-1=X-方向
        
        // ほぼ止まっている時は現在の向きから取得
        if (_player.Rigidbody.velocity.magnitude < ROTATION_VELOCITY_BORDER)
        {
            // Below 1 unit/s the current facing is kept: yaw 90 gives +1, yaw 270 gives -1.
            direction = Mathf.Sign(180f - transform.rotation.eulerAngles.y);
        }
        
        // 回転方向取得
        float rot = ValueData.ROTATION_Y; // Y軸を軸にして回転させたい角度
        Quaternion q = Quaternion.Euler(new Vector3(0, rot * direction, 0));

        // ゆっくり回転
        transform.rotation = Quaternion.Lerp(transform.rotation, q, ROTATION_LERP_RATE);
    }

    /// <summary>
    /// 攻撃時専用
    /// </summary>
	private void AttackRotate()
	{
        // Without a targeted enemy, the attacking player keeps its current facing.
        if (!_player.TargetHolder.IsTargetedEnemy) { return; }

        // ゆっくり回転
        transform.rotation = Quaternion.Lerp(transform.rotation, GetTargetRotation(), ROTATION_LERP_RATE);
    }

    /// <summary>
    /// Player移動処理
    /// </summary>
    private void Move()
    {
        Vector3 velocity = GetDistanceRate() * _spd;
        _player.Rigidbody.velocity = velocity;
    }

    private void AttackMove()
    {
        if (!_player.TargetHolder.IsTargetedEnemy) { return; }
        // Steering stops once a jump attack passes its 0.35 s hold point.
        if (_player.PlayerAnimation.IsFinishedJumpAttack) { return; }
        
        // スピード計算
        float rangeDiff = GetAttackRangeDiff();
        Vector3 velocity = Vector3.zero;
        // The speed covers 10% of the range error this frame. An error of 2 at dt 0.02 gives 2 /
        // 0.02 * 0.1 = 10 units/s, moving 0.2. A negative error (too close) backs away.
        velocity.x = rangeDiff / Time.deltaTime * ATTACK_POSITION_ADJUST_RATE;
        
        // 敵が逆方向の場合は、符号を変える
        float directionDiff = _player.TargetHolder.Target.TargetedEnemyPosition.x - this.transform.position.x;
        // Makes a positive error move toward the enemy on either side.
        velocity.x *= Mathf.Sign(directionDiff);
        
        // Y軸は現在の速度を維持
        velocity.y = _player.Rigidbody.velocity.y;

        _player.Rigidbody.velocity = velocity;
    }
    #endregion

    #region 数値取得系
    /// <summary>
    /// Playerの移動方向を正規化して取得
    /// </summary>
    /// <returns>Player移動方向（正規化係数）</returns>
	public Vector3 GetDistanceRate()
	{
        // 距離計算
        Vector3 targetPosition = _player.TargetHolder.GetTargetPostionFromMainCamera();

        // 求める（Z軸は計算する必要がない）
        Vector2 distance = (Vector2)(targetPosition - transform.position);
        // A target below the player, or less than 0.5 above, counts as level.
        if (distance.y < DISTANCE_Y_MIN)
        {
            distance.y = 0f;
        }

        // 正規化
        Vector3 rate = Vector3.zero;
        // Divides by the 2D length to get a unit vector.
        rate.x = distance.x / distance.magnitude;
        rate.y = distance.y / distance.magnitude;

        // A shallow upward angle becomes pure horizontal: (3, 0.6) gives rate.y ≈ 0.196, so the
        // result is (1, 0), while (1, 1) stays (0.707, 0.707).
        if (rate.y < DISTANCE_RATE_Y_MIN)
        {
            rate.x = 1f * Mathf.Sign(rate.x);
            rate.y = 0f;
        }
        return rate;
	}

    /// <summary>
    /// ターゲットの回転方向取得
    /// </summary>
    /// <returns>ターゲット回転方向</returns>
    public Quaternion GetTargetRotation()
    {
        // LookAt moves the real transform, so the rotation is saved and restored; only the yaw is
        // kept.
        Quaternion savedRotation = transform.rotation;
        transform.LookAt(_player.TargetHolder.Target.TargetedEnemyPosition);
        Vector3 rotation = Vector3.zero;
        rotation.y = transform.rotation.eulerAngles.y; // Y軸のみ取得
        transform.rotation = savedRotation;

        return Quaternion.Euler(rotation);
    }

    /// <summary>
    /// 攻撃時の間合いとの誤差計算
    /// </summary>
    /// <returns>誤差の大きさ</returns>
    public float GetAttackRangeDiff()
    {
        float range = Vector3.Distance(transform.position, _player.TargetHolder.Target.TargetedEnemyPosition);
        // Positive means the enemy is beyond the current attack's reach; negative means too close.
        return range - Sword.ATTACK_RANGE_DICT[_player.PlayerAnimation.CurrentAnimation];
    }
    #endregion
}
