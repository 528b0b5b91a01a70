/*
 * Tracks which player clip is playing and drives the Animation component. ChangeAnimation
 * crossfades to a new type from time zero, counts the change and plays the jump effect and sound
 * on entering Jump. IsFinishedAnimaiton tells PlayerActionDetector when a clip may be replaced; it
 * holds Jump and JumpAttack at a fixed time until landing. Init sets every clip's speed from the
 * Speed stat.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    #region 定数
    // アニメーション関連
    private const float ANIMATION_SPEED_UP_RATE         = 0.3f;
    private const float CROSS_FADE_TIME                 = 0.2f;
    /// <summary>
    /// Clip times at which Jump and JumpAttack are held while airborne.
    /// </summary>
    private const float JUMP_ANIMATION_STOP_TIME        = 0.8f;
    private const float JUMP_ATTACK_ANIMATION_STOP_TIME = 0.35f;
    #endregion

    #region enum
    /// <summary>
    /// アニメーションの種類
    /// </summary>
    public enum AnimationType
    {
        Idle,
        Run,
        Jump,
        Attack1,
        Attack2,
        Attack3,
        JumpAttack,
    };
    #endregion

    #region 変数
    private Animation _animation;

    #region 参照用
    private Player _player;
    #endregion

    /// <summary>
    /// Starts as Idle, the enum's first value. The first Init's ChangeAnimation(Idle) therefore
    /// finds no change and neither crossfades nor counts.
    /// </summary>
    private AnimationType _currentAnimation;

    /// <summary>
    /// 攻撃判定用アニメーションリスト
    /// </summary>
    private static readonly List<AnimationType> ATTACK_ANIMATION_LIST;

    /// <summary>
    /// 攻撃判定用アニメーションリストを作成
    /// </summary>
    static PlayerAnimation()
    {
        List<AnimationType> animationList = new List<AnimationType>();
        animationList.Add(AnimationType.Attack1);
        animationList.Add(AnimationType.Attack2);
        animationList.Add(AnimationType.Attack3);
        animationList.Add(AnimationType.JumpAttack);
        ATTACK_ANIMATION_LIST = animationList;
    }

    /// <summary>
    /// Incremented only on a real change; Init resets it.
    /// </summary>
    private int _animationCount; // アニメーションした回数

    #region プロパティ
	public AnimationType CurrentAnimation	{ get{ return _currentAnimation;} } //現在のアニメーション
    public int AnimationCount { get { return _animationCount; } }
    /// <summary>
    /// JumpAttack counts as attacking, like the three ground attacks.
    /// </summary>
    public bool IsAttacking { get { return ATTACK_ANIMATION_LIST.Contains(_currentAnimation); } }
    public bool IsFinishedJumpAttack
    {
        get
        {
            if (_currentAnimation != AnimationType.JumpAttack) return false;

            return _animation[_currentAnimation.ToString()].time >= JUMP_ATTACK_ANIMATION_STOP_TIME;
        }
    }
    #endregion
    #endregion


    #region 継承処理
    /// <summary>
	/// 初期化
	/// </summary>
    private void Awake()
    {
        _player = GetComponent<Player>();
        _animation = GetComponent<Animation>();
        // This runs inside AddComponent with the default Speed; GameStart's Init call applies the
        // loaded value.
        Init();
	}
	#endregion


	#region  アニメーション
	/// <summary>
	/// 初期化
	/// </summary>
    public void Init()
    {
        _animationCount = 0;
        ChangeAnimation(AnimationType.Idle);

        // アニメーションスピード調整
        foreach(AnimationType type in System.Enum.GetValues( typeof(AnimationType) ) )
        {
            float speed = 1f;
            float spd = _player.Status.StatusDic[TypeData.StatusType.Speed];
            // Speed = 1 + (spd / SPEED_DEFULT - 1) * 0.3, the same for every clip. At 1.2 times
            // the default speed the result is 1.06; at the default it is 1.0.
            speed += (spd / GameDataKeyAndDefult.SPEED_DEFULT - 1f) * ANIMATION_SPEED_UP_RATE; // 係数を使って加算量定義
            _animation[type.ToString()].speed = speed;
        }
    }

    /// <summary>
    /// アニメーションが最後まで再生されたかを調べる
    /// </summary>
    /// <returns>アニメーションが最後まで再生されていればtrue</returns>
    public bool IsFinishedAnimaiton()
    {
        if (_currentAnimation == AnimationType.Jump ||
            _currentAnimation == AnimationType.JumpAttack)
        {
            float time = (_currentAnimation == AnimationType.Jump) ? 
                JUMP_ANIMATION_STOP_TIME : JUMP_ATTACK_ANIMATION_STOP_TIME; // 停止時間

            // 着地したとき
            if (_player.Status.IsGround)
            {
                // 一定時間再生されていれば終了
                if (_animation[_currentAnimation.ToString()].time > ANIMATION_SPEED_UP_RATE)
                {
                    return true;
                }
            }
            
            // 着地するまで停止時間で止めておく
            if (_animation[_currentAnimation.ToString()].time > time)
            {
                _animation[_currentAnimation.ToString()].time = time;
            }
            return false;
        }
        
        // 終了判定の時間
        float length = _animation[_currentAnimation.ToString()].length - ANIMATION_SPEED_UP_RATE;

        // 最後まで再生されているか
        if (_animation[_currentAnimation.ToString()].time > length)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 再生アニメーションを変更する
    /// </summary>
    /// <param name="animationType">アニメーションの種類</param>
    public void ChangeAnimation(AnimationType animationType)
    {
        // 同じ場合は、なにもしない
        if (_currentAnimation == animationType)
        {
            // Repeated calls with the same type do not restart the clip or add to the count.
            return;
        }

        // 再生中のアニメーションを変更する
        _animation[animationType.ToString()].time = 0;
        _animation.CrossFade(animationType.ToString(), CROSS_FADE_TIME);

        // 再生中のアニメーションを保存する
        _currentAnimation = animationType;

        // ジャンプエフェクト
        if (_currentAnimation == AnimationType.Jump)
        {
            GameManager.Instance.GetEffect
            (
                _currentAnimation.ToString(),
                _player.gameObject.transform.position,
                Quaternion.identity
            );

            SEManager.Instance.PlaySE("SE_Jump");
        }


        _animationCount++;
    }
    #endregion
}
