/*
 * Loads a BasicData asset from Resources at the path a subclass supplies and indexes its rows by
 * their first column, so lookups by key need no scan of the list. Awake must have run on the
 * singleton instance before GetDataDic, GetDetailData or ExistsData see any rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicDataManager<T> :  SingletonMonoBehaviour<T> where T : MonoBehaviour
{
	// データをListでしか持っていない場合はこれらは必要ない
	protected Dictionary<string, BasicData.Detail> _dataDic = new Dictionary<string, BasicData.Detail>();

	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Awake()
	{
		if (this != Instance)
		{
			// On a duplicate only this component is removed, not its GameObject.
			Destroy(this);
			return;
		}

		// データ取得
		var basicData = Resources.Load(GetDataFilePath()) as BasicData;

		// 辞書に登録
		foreach (var detail in basicData.List)
		{
			// リストが空なら何もしない
			if (detail.List.Count == 0 || string.IsNullOrEmpty(detail.List[0]))
			{
				continue;
			}

			// 辞書に登録
			_dataDic[detail.List[0]] = detail;
		}
	}

	/// <summary>
	/// データを引き渡す
	/// </summary>
	/// <returns>データ</returns>
	public virtual Dictionary<string, BasicData.Detail> GetDataDic()
	{
		return _dataDic;
	}

	/// <summary>
	/// 引数KEYデータを取得
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public virtual BasicData.Detail GetDetailData(string key)
	{
		// もしKEYのデータが無い場合は最初のデータを返す（無ければnull）
		if (ExistsData(key) == false)
		{
			Debug.Log(this.gameObject.name + "に" + key + "というkeyのデータはありません！");
			// For a missing key this returns whichever entry the dictionary enumerates first, or
			// null when no rows were loaded.
			foreach (var pair in _dataDic)
			{
				return pair.Value;
			}
			return null;
		}

		// Keyのデータを返してやる
		return _dataDic[key];
	}

	/// <summary>
	/// KEYの存在確認
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public virtual bool ExistsData(string key)
	{
		return _dataDic.ContainsKey(key);
	}

	/// <summary>
	/// Subclasses override this to name the Resources asset; the base version returns an empty
	/// path.
	/// </summary>
	protected virtual string GetDataFilePath()
	{
		Debug.Log("GetDataFilePath実装して！");
		return string.Empty;
	}
}
