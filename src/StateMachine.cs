/*
 * Generic state machine keyed by an enum. AddState creates a child GameObject holding each
 * BasicState component. ChangeState checks the next state's CanEnter, calls Exit on the old state,
 * updates the previous and current state, and calls Enter on the new one. Update runs the current
 * state's Execute every frame. The state components are driven only through these calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stateの管理
/// </summary>
/// <typeparam name="StateType">State分けに使う列挙体</typeparam>
public class StateMachine<StateType> : MonoBehaviour
{
    /// <summary>現在のState</summary>
    protected StateType _currentState;
    /// <summary>現在のState</summary>
    public StateType CurrentState
    {
        get { return _currentState; }
    }
    /// <summary>前回のState</summary>
    protected StateType _previousState;
    /// <summary>前回のState</summary>
    public StateType PreviousState
    {
        get { return _previousState; }
    }

    /// <summary>StateやStateに関するパラメーターの参照ディクショナリ</summary>
    protected Dictionary<StateType, BasicState> _stateDict = new Dictionary<StateType, BasicState>();

    /// <summary>
    /// 最初の切り替えか
    /// </summary>
    private bool _needInitialized = true;

    /// <summary>
    /// 現在のステートの経過時間を返す
    /// </summary>
    public float ElapsedTime
    {
        get
        {
            // It throws if the current state was never registered, because the Dictionary indexer
            // does not return a default.
            return _stateDict[CurrentState].ElapsedTime;
        }
    }

    /// <summary>
    /// Stateを追加するメソッド
    /// </summary>
    /// <typeparam name="State">追加するステートの型</typeparam>
    /// <param name="stateType">ステートの名前。Dictionaryのキーになる</param>
    protected virtual void AddState<State>(
            StateType stateType) where State : BasicState
    {
        // Each state gets its own child GameObject named after its enum value, and adding the same
        // key again replaces the dictionary entry.
        var go = new GameObject(stateType.ToString());
        go.transform.SetParent(this.transform);

        _stateDict[stateType] = go.AddComponent<State>();
    }

    /// <summary>
    /// Stateを切り替える
    /// </summary>
    /// <param name="nextState">切り替え先のState名</param>
    public virtual bool ChangeState(StateType nextState)
    {
        // Until the first change, CanEnter's refusal is ignored, so the first call always goes
        // through. After that, the base CanEnter refuses re-entering the current state.
        if (!_stateDict[nextState].CanEnter(_stateDict[_currentState]) && !_needInitialized)
        {
            return false;
        }
        _needInitialized = false;

        // Exit runs before the current state is updated, so Enter already sees the new state as
        // current and the old one as previous.
        _stateDict[_currentState].Exit();
        _previousState = _currentState;
        _currentState = nextState;
        _stateDict[_currentState].Enter();

        return true;
    }

    /// <summary>
    /// Stateと紐付いたToolを取り出すためのメソッド
    /// </summary>
    /// <param name="stateType">State名</param>
    public BasicState GetState(StateType stateType)
    {
        return _stateDict[stateType];
    }

    protected virtual void Update()
    {
        // The states are advanced only through this call, and BasicState's elapsed time
        // accumulates here.
        _stateDict[_currentState].Execute();
    }
}
