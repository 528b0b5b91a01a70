using UnityEngine;

/// <summary>
/// リザルトへ移行するステート
/// </summary>
public class GameStateResult : BasicState
{
    public override void Enter()
    {
        base.Enter();

        BGMManager.Instance.PlayBGM("BGM_Result", 0.9f);

        CommonUIManager.Instance.ChangeUI(TypeData.UIType.Result);

        ResultUIManager.Instance.UpdateResultLabel();
        ResultUIManager.Instance.MovieAdWindow.UpdateUI();

        // Coins are added to storage on every entry into the result screen.
        GameDataManager.Instance.AddHaveCoin(GameManager.Instance.GetAcquiredCoin());

        ResultUIManager.Instance.UpdatePowerUpButton();

        // The top label updates half a second after entry.
        StartCoroutine(this.DelayMethod(0.5f, () =>
        {
            ResultUIManager.Instance.UpdateTopLabelUI(true);
        }));
    }

    public override void Exit()
    {
        base.Exit();
        BGMManager.Instance.FadeOutBGM(0.9f);
    }
}
