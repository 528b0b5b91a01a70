/*
 * Lets the player place lock-on markers by pressing and releasing on the screen. A press creates a
 * marker under the target panel; while it is held, LateUpdate moves it to the pointer and raycasts
 * from the main camera to record the enemy beneath; release locks the marker and appends it to a
 * queue whose oldest entry GetNextTarget returns. Presses are ignored unless the player can act
 * and UICamera.currentTouchID is not above 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetManager : SingletonMonoBehaviour<TargetManager>
{
	private const float TARGET_POSITION_Y_MIN = -23.8F;

	// ターゲットの配置先のパネル
	[SerializeField]
	private GameObject _targetPanel;

	private GameObject _currentTarget;
	private GameObject _targetedEnemy;

	private List<GameObject> _targetList = new List<GameObject>();

	private Camera _uiCamera;
	private Camera _mainCamera;

	void Awake()
	{
		if (this != Instance)
		{
			// DestroyImmediate removes the duplicate at once rather than at the end of the frame.
			DestroyImmediate(gameObject);
			return;
		}

		// Uiカメラ
		_uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
		// メインカメラ
		_mainCamera = Camera.main;
	}

	void Start()
	{
		FallThroughCatcher.Instance.onPressStart += OnPressStart;
		FallThroughCatcher.Instance.onPressEnd += OnPressEnd;
	}

	private void OnPressStart()
	{
		if (!CanProcessTouchEvent())
		{
			return;
		}

		_currentTarget = Instantiate(Resources.Load("Prefabs/UI/Target")) as GameObject;
		_currentTarget.transform.SetParent(_targetPanel.transform, false);
		// マウスの位置を敵の座標を合わせる
		_currentTarget.transform.position = _uiCamera.ScreenToWorldPoint(Input.mousePosition);

		UpdateCurrentTarget();
	}

	private void OnPressEnd()
	{
		if (!CanProcessTouchEvent())
		{
			return;
		}

		// 作成されていないなら何もしない
		if (!_currentTarget)
		{
			return;
		}

		_targetList.Add(_currentTarget);
		_currentTarget.GetComponent<Target>().PlayLockAnimation();
		_currentTarget = null;
	}

	/// <summary>
	/// タッチイベントが処理できるかどうかのフラグ
	/// </summary>
	/// <returns></returns>
	private bool CanProcessTouchEvent()
	{
		if (!GameManager.Instance.GetCanControllPlayer())
		{
			return false;
		}

		if (UICamera.currentTouchID > 0)
		{
			return false;
		}
		return true;
	}

	void LateUpdate()
	{
		if (_currentTarget)
		{
			UpdateCurrentTarget();
		}
	}
	
	private void UpdateCurrentTarget()
	{
		var mousePosition = Input.mousePosition;
		// Any active touch takes precedence over the mouse position.
		if (Input.touchCount != 0)
		{
			mousePosition = Input.GetTouch(0).position;
		}

		//現在のカメラ位置から画面をタッチした場所に線を敷く
		var ray = _mainCamera.ScreenPointToRay(mousePosition);

		// 敵のレイヤーのみ判定
		var raycastHit = PhysicsExtentsion.RaycastAndDraw(ray, 100.0F, LayerMaskNo.ENEMY);
		// Cleared on each update so moving off an enemy drops it from the marker.
		_targetedEnemy = null;

		if (raycastHit.collider)
		{
			_targetedEnemy = raycastHit.collider.gameObject;
		}

		// マウスの位置を敵の座標を合わせる
		var targetPosition = _uiCamera.ScreenToWorldPoint(mousePosition);
		// The marker stays at or above TARGET_POSITION_Y_MIN in UI world space even when the
		// pointer goes lower.
		targetPosition.y = Mathf.Max(targetPosition.y, TARGET_POSITION_Y_MIN);
		_currentTarget.transform.position = targetPosition;

		_currentTarget.GetComponent<Target>().SetTargetedEnemy(_targetedEnemy);
	}

	public void DeleteAllTarget()
	{
		foreach (var target in _targetList)
		{
			Destroy(target);
		}
		_targetList.Clear();

		Destroy(_currentTarget);
		_currentTarget = null;
	}

	public void DeleteTarget(GameObject target)
	{
		// 削除
		_targetList.Remove(target);
		Destroy(target);
	}

	public void DeleteTargetFromEnemy(Enemy enemy)
	{
		foreach (var targetObject in _targetList)
		{
			var target = targetObject.GetComponent<Target>();
			if (target.isMatchesForTargetedEnemy(enemy))
			{
				DeleteTarget(targetObject);
				// Only the first matching target is removed, and returning at once also keeps the
				// list from changing while it is iterated.
				return;
			}
		}
	}

	public Target GetNextTarget()
	{
		if (0 == _targetList.Count)
		{
			return null;
		}
		return _targetList[0].GetComponent<Target>();
	}
}
