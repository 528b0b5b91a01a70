/*
 * Sends an empty CollisionInfo to an EffectSettings found above this object at start and again on
 * each later re-enable.
 */
using UnityEngine;

public class OnStartSendCollision : MonoBehaviour {
	private EffectSettings effectSettings;
	private bool isInitialized;
	
	/// <summary>
	/// Climbs one parent at a time and searches each ancestor's whole subtree, stopping at the
	/// first match or at the root.
	/// </summary>
	private void GetEffectSettingsComponent(Transform tr)
	{
		Transform parentTr = tr.parent;
		if (parentTr != null){
			effectSettings = parentTr.GetComponentInChildren<EffectSettings>();
			if (effectSettings == null){
				GetEffectSettingsComponent(parentTr);
			}
		}
	}

	void Start(){
		GetEffectSettingsComponent(transform);
		effectSettings.OnCollisionHandler(new CollisionInfo());
		isInitialized = true;
	}

	void OnEnable(){
		if (isInitialized){
			effectSettings.OnCollisionHandler(new CollisionInfo());
		}
	}
}
