/*
 * Wires a window's four link buttons to the matching DevelopmentManager open methods, and its
 * close button to a switch back to the Result UI.
 */
using UnityEngine;
using static TypeData;

/// <summary>
/// 開発支援ウィンドウ
/// </summary>
public class DevelopWindow : Window
{
	[SerializeField] private GameObject _closeButton;		// 閉じるボタン

	// 各リンクを開くボタン
	[SerializeField] private GameObject _allAppButton;		
	[SerializeField] private GameObject _twitterButton;		
	[SerializeField] private GameObject _reviewButton;		
	[SerializeField] private GameObject _mailButton;		

	/// <summary>
	/// Registration happens in Awake, so DevelopmentManager.Instance must already be reachable when
	/// this object wakes, and each button object needs a UIButton component.
	/// </summary>
	void Awake()
	{
		// 各リンクを開くコールバック
		EventDelegate.Add (_allAppButton.GetComponent<UIButton> ().onClick, DevelopmentManager.Instance.OpenAllApp);
		EventDelegate.Add (_twitterButton.GetComponent<UIButton> ().onClick, DevelopmentManager.Instance.OpenTwitterAccount);
		EventDelegate.Add (_reviewButton.GetComponent<UIButton> ().onClick, DevelopmentManager.Instance.OpenReviewPage);
		EventDelegate.Add (_mailButton.GetComponent<UIButton> ().onClick, DevelopmentManager.Instance.OpenMailer);

		// 閉じるボタンへコールバック
		EventDelegate.Add (_closeButton.GetComponent<UIButton> ().onClick,
		                   () => CommonUIManager.Instance.ChangeUI (UIType.Result));
	}
}
