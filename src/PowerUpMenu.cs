/*
 * Shows one upgradable status's level and price and decides whether its up button can be used.
 * UpdateUI reads the saved upgrade count and status and asks StatusCalculator for the cost and the
 * next value. It exposes these so PowerUpWindow can spend the coins and save the result.
 */
using UnityEngine;
using SelroVo.LocalPersistance;
using static TypeData;

// カスタマイズメニューの状態を管理する
public class PowerUpMenu : MonoBehaviour
{
	[SerializeField] private StatusType _statusType;
	[SerializeField] private UILabel _lvLabel;
	[SerializeField] private UILabel _priceLabel;
	[SerializeField] private UIButton _upButton;

	public UIButton UpButton{
		get{ return _upButton; }
	}

	private int _powerUpCount;
	public int PowerUpCount {
		get{ return _powerUpCount; }
	}

	// メニュー自身の有効化の判定( 性能の向上が不可能な場合、無効化させたいオブジェクトである )
	private bool _isEnabled = true;
	public bool IsEnabled {
		get{ return _isEnabled; }
	}

	private int _cost;
	public int Cost{
		get{ return _cost; }
	}

	private float _status;
	private float _statusAfterPowerUp;
	public float StatusAfterPowerUp {
		get{ return _statusAfterPowerUp; }
	}

	/// <summary>
	/// UIの再読込み
	/// </summary>
	public void UpdateUI()
	{
		_powerUpCount = GameDataManager.Instance.LoadPowerUpCount (_statusType);
		_status = GameDataManager.Instance.LoadStatus (_statusType);

		// Cost and StatusAfterPowerUp are only current after UpdateUI, so this menu must be
		// refreshed after every purchase.
		_cost = StatusCalculator.GetPowerUpCost (_powerUpCount);

		// 近道としての性能向上後の状態を取得
		_statusAfterPowerUp = StatusCalculator.GetStatusAfterPowerUp (_statusType, _powerUpCount, _status);
		
		// Lvはこっちで加算しないと、0スタートになるので表示としてこっちに加算します。
		_lvLabel.text = (_powerUpCount + 1).ToString ();
		
		_priceLabel.text = _cost.ToString ();

		// 最大に到達していれば、機能を無効にする
		if (_powerUpCount >= ValueData.STATUS_LV_MAX) {
			// At the level cap the button is hidden and the menu reports disabled, even if the
			// player could afford it.
			_isEnabled = false;

			// アップボタンを隠す
			_upButton.gameObject.SetActive (false);
			return;
		}

		// 単純比較による、購入可能状態を取得
		_isEnabled = GameDataManager.Instance.LoadHaveCoin () >= _cost;

		// UIButtonは色の変化が他のUIButtonAssistantと競合するため、変化先の色を設定しておく
		_upButton.disabledColor = _isEnabled ? Color.white : Color.gray;

		// 変化してしまった場合にも対処するため、二重の色指定をしておく
		_upButton.isEnabled = _isEnabled;
		
		// The sprite colour is set directly as well, and UpdateColor re-tints the children from it
		// at once. Affordability above is a plain comparison, so 100 coins against a cost of 100
		// enables the button and 99 does not.
		_upButton.GetComponent<UISprite>().color = _isEnabled ? Color.white : Color.gray;
		_upButton.GetComponent<UIButtonAssistant>().UpdateColor ();
		_upButton.GetComponent<UIButtonAssistant>().enabled = _isEnabled;
	}
}
