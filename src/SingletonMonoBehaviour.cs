using UnityEngine;

/// <summary>
/// シングルトンのMonoBehaviour
/// 【Instanceで唯一のインスタンスを取得する】
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// キャッシュされたインスタンス
	/// </summary>
	private static T _instance;

	/// <summary>
	/// インスタンスを取得
	/// Unset or destroyed (a destroyed object compares equal to null), the scene is searched
	/// again; the result is null when no object of the type exists.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
			}
			return _instance;
		}
	}
}
