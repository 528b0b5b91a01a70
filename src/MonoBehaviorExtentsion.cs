using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviourの拡張
/// </summary>
public static class MonoBehaviorExtentsion
{
	/// <summary>
	/// 渡された処理を指定時間後に実行する (run with StartCoroutine)
	/// </summary>
	public static IEnumerator DelayMethod(this MonoBehaviour mono, float waitTime, System.Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}

	/// <summary>
	/// 渡された処理を指定時間後に引数付きで実行する (run with StartCoroutine)
	/// </summary>
	public static IEnumerator DelayMethod<T1, T2>(this MonoBehaviour mono, float waitTime, System.Action<T1, T2> action, T1 t1, T2 t2)
	{
		yield return new WaitForSeconds(waitTime);
		action(t1, t2);
	}
}
