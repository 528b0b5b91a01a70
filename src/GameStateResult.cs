/*
 * Result state: it plays the result BGM, shows the result UI, refreshes its labels and buttons,
 * adds the round's coins to the saved total and, after half a second, updates the top label;
 * leaving fades the BGM out.
 */
using UnityEngine;

/// <summary>
/// リザルトへ移行するステート
/// </summary>
public class GameStateResult : BasicState
{
    public override void Enter()
    {
        base.Enter();

        BGMManager.Instance.PlayBGM("BGM_Result", BGMManager.BGM_FADE_SPEED_RATE_HIGH);

        CommonUIManager.Instance.ChangeUI(TypeData.UIType.Result);

        ResultUIManager.Instance.UpdateResultLabel();
        ResultUIManager.Instance.MovieAdWindow.UpdateUI();

        // The coins from the round just played are added to the saved coin count.
        GameDataManager.Instance.AddHaveCoin(GameManager.Instance.GetAcquiredCoin());

        ResultUIManager.Instance.UpdatePowerUpButton();

        // The top label is updated half a second after entry, not at once.
        StartCoroutine(this.DelayMethod(0.5f, () =>
        {
            ResultUIManager.Instance.UpdateTopLabelUI(true);
        }));
    }

    public override void Exit()
    {
        base.Exit();
        BGMManager.Instance.FadeOutBGM(BGMManager.BGM_FADE_SPEED_RATE_HIGH);
    }
}
