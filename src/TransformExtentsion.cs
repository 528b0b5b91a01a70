using UnityEngine;

/// <summary>
/// Transformの拡張
/// </summary>
public static class TransformExtentsion
{
	/// <summary>
	/// Y軸の角度を設定 (X and Z are kept)
	/// </summary>
	public static void rotationY(this Transform transform, float y)
	{
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.y = y;
		transform.eulerAngles = eulerAngles;
	}

	/// <summary>
	/// 座標のZを設定
	/// </summary>
	public static void setPositionZ(this Transform transform, float z)
	{
		Vector3 position = transform.position;
		position.z = z;
		transform.position = position;
	}

	/// <summary>
	/// ローカルスケールのXを設定
	/// </summary>
	public static void setLocalScaleX(this Transform transform, float x)
	{
		Vector3 localScale = transform.localScale;
		localScale.x = x;
		transform.localScale = localScale;
	}

	/// <summary>
	/// ローカルスケールのZを設定
	/// </summary>
	public static void setLocalScaleZ(this Transform transform, float z)
	{
		Vector3 localScale = transform.localScale;
		localScale.z = z;
		transform.localScale = localScale;
	}
}
