/*
 * Gives a UIButton fixed grey-scale colours and a click sound, and makes it usable only while
 * CommonUIManager's current UI matches the configured UIType. Awake records the starting colour of
 * every child label and sprite. Each LateUpdate pushes the enabled flag to the button and
 * multiplies those starting colours by the button's current tint, so the whole button shades
 * together. Subclasses can narrow _isEnabled in Update before LateUpdate applies it.
 */
using UnityEngine;
using System.Collections.Generic;
using static TypeData;

[RequireComponent(typeof(UIButton))]
public class UIButtonAssistant : MonoBehaviour
{
	[SerializeField] private UIType _uiType;

	protected bool _isEnabled = true;

	protected Color _normalColor = new Color(1, 1, 1);
	protected Color _hoverColor = new Color(0.8f, 0.8f, 0.8f);
	protected Color _pressedColor = new Color(0.6f, 0.6f, 0.6f);
	/// <summary>
	/// A disabled button keeps the white tint unless another script overrides disabledColor
	/// afterwards, as PowerUpMenu does.
	/// </summary>
	protected Color _disabledColor = new Color(1, 1, 1);

	protected string _seName = "SE_Button";

	protected float _transitionTime = 0.05f;

	// ボタン以下で、色が変化する、ラベルとスプライテの初期色をリストに格納して、
	// 色の変化の際にはリストを選択して、それぞれを変化させる

	private List<ChildLabel> _childLabelList = new List<ChildLabel>();
	private struct ChildLabel
	{
		public UILabel Label;
		public Color InitialLabelColor;
		public Color InitialLabelEffectColor;
	}

	private List<ChildSprite> _childSpriteList = new List<ChildSprite>();
	private struct ChildSprite
	{
		public UISprite Sprete;
		public Color InitialSpriteColor;
	}

	protected virtual void Awake()
	{
		// ボタンの色を変更
		GetComponent<UIButton> ().defaultColor = _normalColor;
		GetComponent<UIButton> ().hover = _hoverColor;
		GetComponent<UIButton> ().pressed = _pressedColor;
		GetComponent<UIButton> ().disabledColor = _disabledColor;
		GetComponent<UIButton> ().duration = _transitionTime;

		// ボタンが押されたときに、コールバックで音を再生するメソッドを呼び出す
		EventDelegate.Add (GetComponent<UIButton> ().onClick, PlaySE);

		// [ラベル]変化対象のラベルを見つけて、リストに格納する
		UILabel[] labels = GetComponentsInChildren<UILabel> ();		// すべてのラベルコンポーネントを見つける
		// GetComponentsInChildren also returns components on this object itself, so the button's
		// own sprite and label are recorded too.
		foreach (UILabel label in labels) {
			ChildLabel childLabel;
			childLabel.Label = label;
			childLabel.InitialLabelColor = label.color;
			childLabel.InitialLabelEffectColor = label.effectColor;
			_childLabelList.Add (childLabel);
		}

		// [スプライト]変化対象のスプライトを見つけて、リストに格納する
		UISprite[] sprites = GetComponentsInChildren<UISprite> ();	// すべてのスプライトコンポーネントを見つける
		foreach (UISprite sprite in sprites) {
			ChildSprite childSprite;
			childSprite.Sprete = sprite;
			childSprite.InitialSpriteColor = sprite.color;
			_childSpriteList.Add (childSprite);
		}
	}

	protected virtual void Update()
	{
		// 現UIタイプと変数のUIタイプを比較して、一致すれば、ボタンが有効になる
		_isEnabled = CommonUIManager.Instance.CurrentUIType == _uiType;
	}

	// Updateの後に実行する
	protected virtual void LateUpdate()
	{
		// 無効なら、UIButtonコンポーネントを無効にして、色を変化させるコードを模倣する
		GetComponent<UIButton>().isEnabled = _isEnabled;
		UpdateColor ();
	}

	/// <summary>
	/// ボタンの色と合わせて、ボタン内の色を変化させる
	/// 
	/// 呼び出し元：
	/// LateUpdate
	/// </summary>
	public virtual void UpdateColor(){
		// The tint sprite's colour is read on every call. A child recorded as red (1,0,0) with the
		// button pressed at 0.6 grey becomes (0.6,0,0).
		Color buttonColor = GetComponent<UIButton>().tweenTarget.GetComponent<UISprite> ().color;

		foreach (ChildLabel childLabel in _childLabelList) {
			childLabel.Label.color = childLabel.InitialLabelColor * buttonColor;
			childLabel.Label.effectColor = childLabel.InitialLabelEffectColor * buttonColor;
		}

		foreach (ChildSprite childSprite in _childSpriteList) {
			childSprite.Sprete.color = childSprite.InitialSpriteColor * buttonColor;
		}
	}

	/// <summary>
	/// 音を鳴らす
	/// 
	/// 呼び出し元：
	/// UIButton.onClick
	/// </summary>
	private void PlaySE()
	{
		// Clicks while the button belongs to a different UI stay silent.
		if (_isEnabled) {
			SEManager.Instance.PlaySE (_seName, 0, 1);
		}
	}
}
