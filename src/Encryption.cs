using UnityEngine;
using SelroVo.LocalPersistance;

/// <summary>
/// 暗号化
/// 【保存データのキー名を暗号化する】
/// </summary>
public static class Encryption
{
	/// <summary>
	/// 文字列を暗号化 (deterministic: the same name always gives the same key)
	/// </summary>
	public static string EncryptString(string s)
	{
		return Cipher.Encrypt(s);
	}

	/// <summary>
	/// 暗号化したキー名を取得
	/// まだ未キャッシュの場合 ⇒ 暗号化してキャッシュ登録
	/// </summary>
	public static string GetEncryptKey(ref string cache, string s)
	{
		if (string.IsNullOrEmpty(cache))
		{
			cache = EncryptString(s);
		}
		return cache;
	}
}
