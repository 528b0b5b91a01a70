using UnityEngine;

/// <summary>
/// キャッシュ用マネージャー
/// </summary>
public class CacheManager : SingletonMonoBehaviour<CacheManager>
{
	/// <summary>
	/// シーンが始まる前に呼ばれる
	/// </summary>
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		// Refresh does nothing yet, so this call has no effect until it gets a body.
		Refresh();
	}

	/// <summary>
	/// キャッシュを更新
	/// </summary>
	public void Refresh()
	{
	
	}
}
