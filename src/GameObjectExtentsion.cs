/*
 * Extension methods that set a material or a layer on a GameObject and, if asked, on everything
 * below it, plus a component lookup that tries the object and its parents before its children.
 */
using UnityEngine;

/// <summary>
/// GameObjectの拡張
/// </summary>
public static class GameObjectExtentsion
{
	/// <summary>
	/// Rendererのマテリアルを設定 (withChildren: every descendant's too)
	/// </summary>
	public static void SetMaterial(this GameObject gameObject, Material material, bool withChildren)
	{
		Renderer renderer = gameObject.GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.material = material;
		}

		if (!withChildren) return;

		foreach (Transform child in gameObject.transform)
		{
			// Children are called with withChildren true, so the recursion reaches every
			// descendant and not just the direct children.
			child.gameObject.SetMaterial(material, true);
		}
	}

	/// <summary>
	/// レイヤーを設定 (withChildren: every descendant's too)
	/// </summary>
	public static void SetLayer(this GameObject gameObject, int layer, bool withChildren)
	{
		gameObject.layer = layer;

		if (!withChildren) return;

		foreach (Transform child in gameObject.transform)
		{
			// Same recursion as SetMaterial: each child passes true on down.
			child.gameObject.SetLayer(layer, true);
		}
	}

	/// <summary>
	/// 自身と親からコンポーネントを取得し、なければ子から取得
	/// </summary>
	public static T GetComponentInParentAndChildren<T>(this GameObject gameObject) where T : Component
	{
		T component = gameObject.GetComponentInParent<T>();
		if (component != null)
		{
			return component;
		}
		// Reached only when neither the object nor any of its parents has a T.
		return gameObject.GetComponentInChildren<T>();
	}
}
