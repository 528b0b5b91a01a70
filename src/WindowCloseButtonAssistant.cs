/*
 * Close button that closes TargetWindow on click and is enabled only while that window is open and
 * its UI type is current.
 */
using UnityEngine;
using static TypeData;

[RequireComponent(typeof(UIButton))]
public class WindowCloseButtonAssistant : UIButtonAssistant
{
	public Window TargetWindow;

	protected override void Awake()
	{
		base.Awake ();

		EventDelegate.Add (GetComponent<UIButton> ().onClick, TargetWindow.Close);
	}

	protected override void Update()
	{
		base.Update ();

		_isEnabled = _isEnabled && TargetWindow.IsOpen;
	}
}
