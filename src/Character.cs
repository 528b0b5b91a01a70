using UnityEngine;

/// <summary>
/// Base for anything that can be frozen by a hit stop; needs a Rigidbody and an Animation on the
/// same object.
/// </summary>
public class Character : MonoBehaviour 
{
    protected Rigidbody _rigidbody; // 物理演算用
    protected Animation _animation;       // アニメーション管理用

    public Rigidbody Rigidbody { get { return _rigidbody; } }

    /// <summary>
    /// Counts down in Update; any value above zero means frozen.
    /// </summary>
    protected float _hitStopTime;       //ヒットストップの残り時間(0で動く)
    protected Vector3 _previousVelocity;
    protected float _previousAnimationTime; // ヒットストップ開始時のアニメーション時間
    protected string _previousAnimationName; // ヒットストップ開始時のアニメーション名前


    public bool IsPlayingHitStop    { get { return _hitStopTime > 0f; } }


    protected virtual void Awake()
    {
        _animation = this.GetComponent<Animation>();
        _rigidbody = this.GetComponent<Rigidbody>();  // 物理演算用のコンポーネント情報取得
    }

    protected virtual void Update()
    {
        // ヒットストップが掛かっていない場合は、常に0
        if (_hitStopTime <= 0)
        {
            _previousAnimationTime = 0;
            return;
        }

        // ヒットストップの更新処理
        _hitStopTime -= Time.deltaTime;

        // ヒットストップが終わった場合
        if (_hitStopTime <= 0f) EndHitStop();
    }

    /// <summary>
    /// ヒットストップ終了処理
    /// </summary>
    protected virtual void EndHitStop()
    {
        _hitStopTime = 0;
        // Restores the velocity saved at the start, since a kinematic body loses its motion; only a
        // body no longer kinematic takes it.
        _rigidbody.isKinematic = false;
        _rigidbody.velocity = _previousVelocity;
        ResumeAnimation();
    }
    
    /// <summary>
    /// ヒットストップ開始
    /// </summary>
    public virtual void StartHitStop(float hitStopTime)
    {
        // A new stop overwrites the remaining time rather than adding to it.
        _hitStopTime = hitStopTime;
        // Velocity must be saved before the body goes kinematic; a body already frozen keeps the one
        // saved by the first stop.
        if (!_rigidbody.isKinematic) _previousVelocity = _rigidbody.velocity;
        _rigidbody.isKinematic = true;

        StopAnimation();
    }

    #region アニメーション(Animation以外の処理も含む)
    /// <summary>
    /// アニメーションを一時停止(ヒットストップ開始時実行)
    /// </summary>
    protected virtual void StopAnimation()
    {
        // Only captures on the first stop, so chained stops resume from the original frame, not
        // from the stopped one.
        if (_previousAnimationTime == 0)
        {
            _previousAnimationName = GetCurrentAnimationName();
            _previousAnimationTime = _animation[_previousAnimationName].time;
        }
        _animation.Stop();
    }

    /// <summary>
    /// アニメーションを再開(ヒットストップ終了時実行)
    /// </summary>
    protected virtual void ResumeAnimation()
    {
        _animation.clip = _animation.GetClip(_previousAnimationName);
        _animation[_previousAnimationName].time = _previousAnimationTime;
        _animation.Play();
        _previousAnimationTime = 0;
    }

    /// <summary>
    /// 現在再生しているアニメーション名を取得
    /// </summary>
    protected virtual string GetCurrentAnimationName()
    {
        // Subclasses must override; the base always reports "idle".
        return "idle";
    }
    #endregion
}
