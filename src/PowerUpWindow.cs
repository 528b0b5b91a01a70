/*
 * Coin-spending upgrade screen that holds three PowerUpMenu entries keyed by StatusType. Each up
 * button first plays a sound, then calls PowerUp. PowerUp deducts the menu's cost, saves the
 * incremented count and new status, and refreshes the coin label and every menu. CanPowerUp
 * reports whether any menu is currently enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using SelroVo.LocalPersistance;
using static TypeData;

public class PowerUpWindow : Window
{
    [SerializeField] private GameObject _closeButton;
    [SerializeField] private CountUpLabel _coinLabel;

	private Dictionary<StatusType, PowerUpMenu> _powerUpMenuDict;
	[SerializeField] private PowerUpMenu _atkUpMenu;
	[SerializeField] private PowerUpMenu _spdUpMenu;
	[SerializeField] private PowerUpMenu _moneyRateUpMenu;
	
	void Awake()
	{
		_coinLabel.Init ("{0}");
		_powerUpMenuDict = new Dictionary<StatusType, PowerUpMenu> ();
		_powerUpMenuDict.Add (StatusType.Atk, _atkUpMenu);
		_powerUpMenuDict.Add (StatusType.Speed, _spdUpMenu);
		_powerUpMenuDict.Add (StatusType.MoneyRate, _moneyRateUpMenu);
		
		EventDelegate.Add(_closeButton.GetComponent<UIButton>().onClick, ()=>CommonUIManager.Instance.ChangeUI(TypeData.UIType.Result));
	}
	
	/// <summary>
	/// Start runs after every Awake, so EventDelegate.Set below removes click callbacks added
	/// earlier, such as the sound UIButtonAssistant registers. Set must come before the Add calls,
	/// which then append PowerUp after the sound.
	/// </summary>
	void Start ()
	{
		// 各性能向上メニューの決定音
		foreach (KeyValuePair<StatusType, PowerUpMenu> pair in _powerUpMenuDict) {
			// Setで指定することで、それ以外のコールバック処理を消す
			EventDelegate.Set (pair.Value.UpButton.onClick, () => SEManager.Instance.PlaySE ("SE_PowerUp"));
		}
		
		// 性能向上のコールバック
		EventDelegate.Add (_atkUpMenu.UpButton.onClick, () => PowerUp (StatusType.Atk));
		EventDelegate.Add (_spdUpMenu.UpButton.onClick, () => PowerUp (StatusType.Speed));
		EventDelegate.Add (_moneyRateUpMenu.UpButton.onClick, () => PowerUp (StatusType.MoneyRate));

		UpdateUI ();
	}
	
	/// <summary>
	/// Windowの再読込み
	/// 
	/// 呼び出し元：
	/// Open
	/// </summary>
	public void UpdateUI ()
	{
		_coinLabel.UpdateValue (GameDataManager.Instance.LoadHaveCoin ());
		foreach (KeyValuePair<StatusType, PowerUpMenu> pair in _powerUpMenuDict) {
			pair.Value.UpdateUI ();
		}
	}

	public override void Open ()
	{
		base.Open ();
		_coinLabel.SetValue (GameDataManager.Instance.LoadHaveCoin ());

		UpdateUI ();
	}

	public override void Close ()
	{
		base.Close ();

		// 戻る際にリザルトのウィンドウが座標移動するので、決定時の座標に戻させる
		ResultUIManager.Instance.UpdateTopLabelUI (false);
	}

	/// <summary>
	/// 1つでも性能向上できるかどうかを判定します( リザルトウィンドウのふきだしの識別に使う )
	/// </summary>
	/// <returns><c>true</c> if this instance can power up; otherwise, <c>false</c>.</returns>
	public bool CanPowerUp()
	{
		bool isContinue = false;
		foreach (KeyValuePair<StatusType, PowerUpMenu> pair in _powerUpMenuDict) {
			// True as soon as any menu is enabled. IsEnabled reflects each menu's last UpdateUI,
			// so a menu at the level cap, or one the player cannot afford, counts as false.
			isContinue = isContinue || pair.Value.IsEnabled;
		}
		
		return isContinue;
	}

	/// <summary>
	/// 性能向上する
	/// </summary>
	/// <param name="statusType">割り当てする性能の名前</param>
	private void PowerUp (StatusType statusType)
	{
		PowerUpMenu menu = _powerUpMenuDict [statusType];
		
		// Uses the cost and next status cached by the menu's last UpdateUI. The UpdateUI call that
		// follows recomputes them from the saved data for the next level.
		GameDataManager.Instance.AddHaveCoin (-menu.Cost);
		
		GameDataManager.Instance.SaveStatus (statusType, menu.PowerUpCount + 1, menu.StatusAfterPowerUp);
		
		UpdateUI();
	}
}
