/*
 * Reads and writes JSON files under Application.persistentDataPath as string-keyed dictionaries.
 * Load parses with System.Text.Json and turns the tree into plain dictionaries, lists, strings,
 * numbers, booleans and nulls through the recursive ToObject. Save serializes a dictionary back
 * and overwrites the file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Json形式のファイルの読み書き
/// 【Application.persistentDataPath内のファイルと辞書を変換する】
/// </summary>
public static class JsonSerializer
{
	/// <summary>
	/// ファイルを読み込んで辞書にする
	/// Null when the file is missing, unreadable or not a JSON object. Numbers load as long when
	/// whole, else double; arrays as List&lt;object&gt;; objects as Dictionary&lt;string, object&gt;.
	/// </summary>
	public static Dictionary<string, object> Load(string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path)) return null;

		// Any exception from reading or parsing, such as malformed JSON, gives a null result
		// instead of propagating.
		try
		{
			using (var document = System.Text.Json.JsonDocument.Parse(File.ReadAllText(path)))
			{
				if (document.RootElement.ValueKind != System.Text.Json.JsonValueKind.Object) return null;
				return (Dictionary<string, object>)ToObject(document.RootElement);
			}
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// 辞書をファイルに保存
	/// </summary>
	public static void Save(Dictionary<string, object> dict, string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		// Creates any folders named in fileName first, so "save/data.json" makes the save folder.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(dict));
	}

	private static object ToObject(System.Text.Json.JsonElement element)
	{
		switch (element.ValueKind)
		{
		case System.Text.Json.JsonValueKind.Object:
			var dict = new Dictionary<string, object>();
			foreach (var property in element.EnumerateObject())
			{
				// A repeated property name keeps its last value.
				dict[property.Name] = ToObject(property.Value);
			}
			return dict;
		case System.Text.Json.JsonValueKind.Array:
			var list = new List<object>();
			foreach (var item in element.EnumerateArray())
			{
				list.Add(ToObject(item));
			}
			return list;
		case System.Text.Json.JsonValueKind.String:
			return element.GetString();
		case System.Text.Json.JsonValueKind.Number:
			long longValue;
			// So 12 becomes long 12, while 12.5, or an integer beyond the long range, becomes
			// double.
			if (element.TryGetInt64(out longValue)) return longValue;
			return element.GetDouble();
		case System.Text.Json.JsonValueKind.True:
			return true;
		case System.Text.Json.JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
