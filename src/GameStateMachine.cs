/*
 * Drives the whole game's flow through the help, playing and result states, beginning in help;
 * each accepted change also resets the BGM to looping at normal pitch.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体のState管理を行うクラス
/// </summary>
public class GameStateMachine : StateMachine<TypeData.GameStateType>
{
    private void Awake()
    {
        // States are registered in Awake so they already exist when Start makes the first change.
        AddState<GameStateShowHelp>(TypeData.GameStateType.ShowHelp);
        AddState<GameStateResult>(TypeData.GameStateType.Result);
        AddState<GameStatePlayingGame>(TypeData.GameStateType.PlayingGame);
    }

    private void Start()
    {
        ChangeState(TypeData.GameStateType.ShowHelp);
    }

    public override bool ChangeState(TypeData.GameStateType nextState)
    {
        if (!base.ChangeState(nextState))
        {
            return false;
        }
        // This runs only for an accepted change, and it undoes the pitch that the playing state
        // raises in its final seconds.
        BGMManager.Instance.ChangeLoop(true);
        BGMManager.Instance.ChangePitch(1);

        return true;
    }
}
