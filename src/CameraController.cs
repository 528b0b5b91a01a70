/*
 * Shakes the camera around its starting position for a set time after PlaySwing, then puts it
 * back. PlaySwing only stores the duration and amplitude, and Update moves the camera and counts
 * the time down.
 */
using UnityEngine;

public class CameraController : SingletonMonoBehaviour<CameraController>
{
	private const float SWING_DISTANCE_RANGE_NORMAL = 0.1F;
	private const float SWING_DISTANCE_RANGE_BIG = 0.2F;

	private Vector3 _initialPosition;
	private float _swingTime;
	private float _swingDistanceRange;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		_initialPosition = transform.position;
	}

	public void PlaySwing(float swingTime,bool isBig)
	{
		_swingTime = swingTime;
		_swingDistanceRange = isBig ? SWING_DISTANCE_RANGE_BIG : SWING_DISTANCE_RANGE_NORMAL;
	}

	/// <summary>
	/// 毎フレーム呼ばれる
	/// </summary>
	void Update()
	{
		// 時間が0以下なら何もしない
		if (_swingTime <= 0.0F)
		{
			return;
		}

		// 現在座標
		var position = _initialPosition;
		// 震え
		if (transform.position.x == position.x)
		{
			position.x += Random.Range(-_swingDistanceRange, _swingDistanceRange);
		}
		if (transform.position.y == position.y)
		{
			position.y += Random.Range(-_swingDistanceRange, _swingDistanceRange);
		}

		// 座標を反映
		transform.position = position;

		// 時間を進める
		_swingTime -= Time.deltaTime;
		// 時間が過ぎたら初期座標に変更
		if (_swingTime <= 0.0F)
		{
			// Restores the exact start so the last offset does not linger.
			_swingTime = 0;
			transform.position = _initialPosition;
		}
	}
}
