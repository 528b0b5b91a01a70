/*
 * Animates a UILabel's number toward a target value. UpdateValue snaps the display to the previous
 * target and sets a per-frame step, then Unity's Update adds that step each frame until it reaches
 * or passes the new target. Init must run first, because it fetches the label that SetText writes
 * to.
 */
using UnityEngine;

/// <summary>
/// カウントアップするスクリプト
/// </summary>
public class CountUpLabel: MonoBehaviour {

	protected const double COUNT_UP_NUM = 40;

	// ラベル
	protected UILabel _label = null;
	// カウントアップのレート値
	protected double _countUpValue = 0;
	// 表示する値
	protected int _viewValue = 0;
	// 目標値
	protected int _value = 0;
	// 計算用の値
	protected double _countValue = 0;
	// テキストのフォーマット
	protected string _textFormat = string.Empty;
	// 初期化フラグ
	protected bool _needInitialized = true;

	public virtual void Init( string textFromat = "{0:#,#}" ) {
		_label = GetComponent<UILabel>();
		_textFormat = textFromat;
		SetText();
	}

	// 値のセット
	public virtual void SetValue( int value ) {
		_needInitialized = false;
		_value = value;
		_viewValue = _value;
		_countValue = _value;
		SetText();
	}

	// 値の更新
	public virtual void UpdateValue( int value ) {
		// 初期化されていないときは、代入するのみ
		if( _needInitialized ) {
			// Before any value has been set, it jumps straight to the new value without animating.
			SetValue( value );
			return;
		}
		// 現在のベースを計算用の値と表示値に転写
		// 現在の表示を付け根に
		_viewValue = _value;
		_countValue = _viewValue;

		// The step is a fortieth of the change: going from 100 to 500 gives 10 per frame, so the
		// count reaches 500 after 40 frames.
		_countUpValue = ( value - _value ) / COUNT_UP_NUM;

		// ベースを新しい値に
		_value = value;
		
		//差分がなくても、カウントアップの演出を強制する場合があるのでif文で分けます
		if( _viewValue == _value ) {
			_viewValue = _value;
			SetText();
		}
	}

	void Update() {
		// 差分がなければ何もしない
		if( _viewValue == _value ) {
			return;
		}
		_countValue += _countUpValue;
		_viewValue = (int) _countValue;

		// Because && binds tighter than ||, this clamps an overshoot in whichever direction the
		// count is moving.
		if( _countUpValue > 0 && _countValue > _value || _countUpValue<0 && _countValue < _value ) {
			_viewValue = _value;
			_countValue = _viewValue;
		}

		SetText();
	}

	// テキストの更新
	protected virtual void SetText() {

		if( _viewValue == 0 ) {
			_label.text = _viewValue.ToString();	// format通すと0.00とかの表示になります.
		}
		else {
			_label.text = string.Format( _textFormat, _viewValue );
		}
	}
}
