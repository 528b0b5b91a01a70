/*
 * Help state: on entry it switches the UI to the help screen, and otherwise it keeps the base
 * timing.
 */
using UnityEngine;

public class GameStateShowHelp : BasicState
{
    public override void Enter()
    {
        base.Enter();
        CommonUIManager.Instance.ChangeUI(TypeData.UIType.ShowHelp);
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();
    }
}
