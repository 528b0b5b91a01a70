using UnityEngine;

/// <summary>
/// State基本クラス
/// </summary>
public class BasicState : MonoBehaviour
{
    /// <summary>stateの経過時間</summary>
    private float _elapsedTime;
    /// <summary>stateの経過時間</summary>
    public float ElapsedTime
    {
        get { return _elapsedTime; }
    }

    /// <summary>
    /// Stateに入ったと判断した時に、stateMachineのChangeStateから呼ばれる
    /// </summary>
    public virtual void Enter()
    {
        // Subclasses must call base.Enter so the elapsed time restarts at zero on every entry.
        _elapsedTime = 0;
    }

    /// <summary>
    /// Enterの是非を判断する。必要なければtrueでよい。
    /// </summary>
    /// <returns>入れるならtrue</returns>
    public virtual bool CanEnter(BasicState currentState)
    {
        // By default a state cannot be re-entered from itself.
        return (currentState != this);
    }

    /// <summary>
    /// StateMachineのUpdate文で実行する処理を書く
    /// </summary>
    public virtual void Execute()
    {
        // Subclasses must call base.Execute or ElapsedTime stops advancing.
        _elapsedTime += Time.deltaTime;
    }

    /// <summary>
    /// Stateから出たと判断した時にStateMachineのChangeStateから呼ばれる
    /// </summary>
    public virtual void Exit()
    {
    }
}
