// Stands in for the effect pack's EffectSettings and CollisionInfo.
// A plain stand-in: the settings only count the collisions they are told of.
using UnityEngine;

public class CollisionInfo
{
}

public class EffectSettings : MonoBehaviour
{
	/// <summary>How many collisions OnCollisionHandler has been told of.</summary>
	public int CollisionCount;

	public void OnCollisionHandler(CollisionInfo collisionInfo)
	{
		CollisionCount++;
	}
}
