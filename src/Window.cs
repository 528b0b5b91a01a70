/*
 * Base for UI windows that tracks an open flag and shows or hides the window either with a
 * TweenAlpha fade or instantly through the UIPanel alpha.
 */
using UnityEngine;
using static TypeData;

public class Window : MonoBehaviour
{
	// Window間での操作
	// GameManager.OnSwipe処理
	// --ウィンドウが閉じている状態ならOnSwipeをコールバックで呼び出す(DevelopWindowのみ)
	// DevelopWindow.IsOpenについて
	// --スワイプで閉じたままか、タイムリミットで閉じたかを判定する
	//   (開いている状態で、タイムリミットになると閉じてしまうので、それを防ぐため)
	// --扱いとしてはUIの状態に近いので、「IsOpen」として表した
	protected bool _isOpen;
    public bool IsOpen
    {
        get { return _isOpen; }
    }

    /// <summary>
    /// アニメーションで開く
    /// </summary>
    public virtual void Open()
    {
		// アニメーションの設定
		TweenAlpha.Begin (gameObject, ValueData.WINDOW_ANIMATION_TIME, 1.0f);
		// TweenAlpha.Begin works on this object's TweenAlpha, so setting delay here postpones the
		// fade-in. Close resets the delay to zero so a close right after opening starts at once.
		GetComponent<TweenAlpha> ().delay = ValueData.WINDOW_OPEN_DELAY_TIME;

		_isOpen = true;
    }

	/// <summary>
	/// アニメーションで閉じる
	/// </summary>
	public virtual void Close()
	{
		TweenAlpha.Begin (gameObject, ValueData.WINDOW_ANIMATION_TIME, 0.0f);
		GetComponent<TweenAlpha> ().delay = 0.0f;
		
		_isOpen = false;
	}

	/// <summary>
	/// 即時で開く
	/// </summary>
	public virtual void SoonOpen()
	{
		// In every variant the open flag changes immediately, even while a fade is still running.
		_isOpen = true;
		
		// TweenAlphaを使用しないことを除いて、Openと同じ処理
		// 透明度を即座に変更して、アニメーション効果をなくす
		GetComponent<UIPanel> ().alpha = 1.0f;
	}

	/// <summary>
	/// 即時で閉じる
	/// </summary>
	public virtual void SoonClose()
	{
		_isOpen = false;

		// TweenAlphaを使用しないことを除いて、Closeと同じ処理
		// 透明度を即座に変更して、アニメーション効果をなくす
		GetComponent<UIPanel> ().alpha = 0.0f;
	}
}
