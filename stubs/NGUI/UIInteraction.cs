// Stand-in for the NGUI UI library: input and events (EventDelegate, UIButton, UIInput, UICamera).
// Written from how this project calls it: UICamera turns mouse presses into OnPress / OnClick
// messages on the UI collider under the pointer, UIButton runs its onClick list, UIInput runs its
// onChange and onSubmit lists.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback kept in a list (onClick, onChange, onSubmit, onFinished).</summary>
public class EventDelegate
{
	public delegate void Callback();

	private Callback _callback;

	public EventDelegate(Callback callback)
	{
		_callback = callback;
	}

	public void Execute()
	{
		if (_callback != null)
		{
			_callback();
		}
	}

	/// <summary>Appends the callback to the list.</summary>
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Makes the callback the only one in the list.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Runs every callback; a callback may change the list, so a copy is walked.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate d in new List<EventDelegate>(list))
		{
			if (d != null)
			{
				d.Execute();
			}
		}
	}
}

/// <summary>A clickable UI element.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public Color defaultColor = Color.white;
	public Color hover = new Color(0.8f, 0.8f, 0.8f, 1f);
	public Color pressed = new Color(0.6f, 0.6f, 0.6f, 1f);
	public Color disabledColor = Color.gray;
	public float duration = 0.2f;

	[SerializeField] private GameObject _tweenTarget;
	[SerializeField] private bool _isEnabled = true;

	/// <summary>The object whose sprite is tinted; the button's own object when none is set.</summary>
	public GameObject tweenTarget
	{
		get { return _tweenTarget != null ? _tweenTarget : gameObject; }
		set { _tweenTarget = value; }
	}

	/// <summary>Setting it tints the tween target's sprite with defaultColor or disabledColor.</summary>
	public bool isEnabled
	{
		get { return _isEnabled; }
		set
		{
			_isEnabled = value;
			GameObject target = tweenTarget;
			UISprite sprite = target != null ? target.GetComponent<UISprite>() : null;
			if (sprite != null)
			{
				sprite.color = value ? defaultColor : disabledColor;
			}
		}
	}

	private void OnClick()
	{
		if (enabled && isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}

/// <summary>A text field; the start's "type" command sets value and calls Submit.</summary>
public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] private string _value = "";

	public string value
	{
		get { return _value; }
		set
		{
			if (_value == value)
			{
				return;
			}
			_value = value;
			EventDelegate.Execute(onChange);
		}
	}

	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}

/// <summary>
/// Sits on the UI camera. On a mouse press it finds the UI collider under the pointer (on the
/// camera's layer), else the fallThrough object, and sends it OnPress(true); on the release it sends
/// the same object OnPress(false) and OnClick.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static GameObject fallThrough;
	public static int currentTouchID = -1;	// -1: the mouse

	private const float RAY_DISTANCE = 1000f;

	private GameObject _pressedObject;

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			currentTouchID = -1;
			_pressedObject = FindObjectUnderPointer();
			if (_pressedObject != null)
			{
				_pressedObject.SendMessage("OnPress", true);
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			GameObject target = _pressedObject;
			_pressedObject = null;
			if (target != null)
			{
				target.SendMessage("OnPress", false);
			}
			if (target != null)
			{
				target.SendMessage("OnClick", null);
			}
		}
	}

	private GameObject FindObjectUnderPointer()
	{
		Camera uiCamera = GetComponent<Camera>();
		if (uiCamera != null)
		{
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, RAY_DISTANCE, 1 << gameObject.layer) && hit.collider != null)
			{
				return hit.collider.gameObject;
			}
		}
		return fallThrough;
	}
}
