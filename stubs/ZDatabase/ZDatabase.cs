// Stands in for the ZDatabase of the SelroVo.LocalPersistance save library.
// A plain stand-in: every value is kept encrypted with SelroVo.LocalPersistance.Cipher in one
// JSON object (key -> encrypted value) in ZDatabase.json under Application.persistentDataPath,
// read and written through on every call (no cache).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using SelroVo.LocalPersistance;
using UnityEngine;

public class ZDatabase
{
	public const string FILE_NAME = "ZDatabase.json";

	public static readonly ZDatabase instance = new ZDatabase();

	public int ReadEncInt(string key, int defaultValue)
	{
		string text = ReadDecrypted(key);
		int value;
		if (text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return value;
		return defaultValue;
	}

	public float ReadEncFloat(string key, float defaultValue)
	{
		string text = ReadDecrypted(key);
		float value;
		if (text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return value;
		return defaultValue;
	}

	public string ReadEncString(string key, string defaultValue)
	{
		string text = ReadDecrypted(key);
		return text ?? defaultValue;
	}

	public void WriteEnc(string key, int value)
	{
		WriteEncrypted(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public void WriteEnc(string key, float value)
	{
		WriteEncrypted(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public void WriteEnc(string key, string value)
	{
		WriteEncrypted(key, value ?? string.Empty);
	}

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
	}

	/// <summary>The decrypted value, or null when the key is unset or its value unreadable.</summary>
	private static string ReadDecrypted(string key)
	{
		string encrypted;
		if (!Load().TryGetValue(key, out encrypted)) return null;
		try
		{
			return Cipher.Decrypt(encrypted);
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	private static void WriteEncrypted(string key, string plainText)
	{
		Dictionary<string, string> values = Load();
		values[key] = Cipher.Encrypt(plainText);
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(values));
	}

	private static Dictionary<string, string> Load()
	{
		string path = FilePath;
		if (File.Exists(path))
		{
			try
			{
				Dictionary<string, string> values = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
				if (values != null) return values;
			}
			catch (JsonException)
			{
			}
		}
		return new Dictionary<string, string>();
	}
}
