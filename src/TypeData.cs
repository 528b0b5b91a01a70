using UnityEngine;

/// <summary>
/// 種類の定義
/// </summary>
public static class TypeData
{
	/// <summary>
	/// ゲームの状態 (the first is entered first)
	/// </summary>
	public enum GameStateType
	{
		ShowHelp,
		PlayingGame,
		Result
	}

	/// <summary>
	/// UIの種類
	/// </summary>
	public enum UIType
	{
		ShowHelp,
		PlayingGame,
		Result,
		PowerUp,
		Develop,
		Setting,
		UserNameInput
	}

	/// <summary>
	/// ステータスの種類
	/// </summary>
	public enum StatusType
	{
		Atk,
		Speed,
		MoneyRate
	}

	/// <summary>
	/// 言語の種類
	/// </summary>
	public enum LanguageType
	{
		Japanese,
		English
	}

	/// <summary>
	/// 列挙型の値の数を取得
	/// </summary>
	public static int GetTypeNum<T>()
	{
		return System.Enum.GetValues(typeof(T)).Length;
	}

	/// <summary>
	/// 番号を列挙型に変換 (the value at that index of Enum.GetValues)
	/// </summary>
	public static T NoToType<T>(int no)
	{
		return (T)System.Enum.GetValues(typeof(T)).GetValue(no);
	}
}
