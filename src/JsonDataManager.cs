/*
 * Generic singleton base that loads a JSON-backed dictionary from a file a subclass names, keeps
 * its object alive across scene loads and writes the dictionary back on Save. When loading yields
 * null, Init starts an empty dictionary and saves it at once, so the file exists on the next run.
 */
using UnityEngine;
using System.Collections.Generic;

public class JsonDataManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
	// Json形式を入れる辞書
	protected Dictionary<string, object> _dataDic;

	// 辞書のgetter
	public Dictionary<string, object> DataDic
	{
		get
		{
			return _dataDic;
		}
		set
		{
			_dataDic = value;
		}
	}

	public virtual void DeleteData()
	{
		Debug.Log("このデータは削除できません！");
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Awake()
	{
		if (this != Instance)
		{
			// もしいたらこれ消しちゃう
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(gameObject);

		// ファイル読み込んで辞書に代入
		_dataDic = JsonSerializer.Load(GetDataFileName());

		if (_dataDic == null)
		{
			Init();
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Init()
	{
		// 空の辞書を作成
		_dataDic = new Dictionary<string, object>();
		// 保存
		Save();
	}

	/// <summary>
	/// ファイルの上書き保存.
	/// </summary>
	public virtual void Save()
	{
		JsonSerializer.Save(_dataDic, GetDataFileName());
	}

	protected virtual string GetDataFileName()
	{
		Debug.Log("GetDataFileName実装して！");
		return string.Empty;
	}
}
