using UnityEngine;

/// <summary>
/// Physicsの拡張
/// </summary>
public static class PhysicsExtentsion
{
	/// <summary>
	/// Rayを飛ばし、デバッグ用に線を描画する
	/// Returns the nearest hit, or a default RaycastHit (no collider) when nothing is hit.
	/// </summary>
	public static RaycastHit RaycastAndDraw(Ray ray, float distance, int layerMask)
	{
		RaycastHit hit;
		Physics.Raycast(ray, out hit, distance, layerMask);
		Debug.DrawRay(ray.origin, ray.direction * distance);
		return hit;
	}
}
