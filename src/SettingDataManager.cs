using UnityEngine;

/// <summary>
/// 設定データの管理
/// 【ユーザー名とミュート設定を暗号化して保存する】
/// </summary>
public class SettingDataManager : SingletonMonoBehaviour<SettingDataManager>
{
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
	}

	/// <summary>
	/// ユーザー名を読み込む
	/// An unset or empty name loads as NameData.DEFULT_USER_NAME.
	/// </summary>
	public string LoadUserName()
	{
		string userName = ZDatabase.instance.ReadEncString(SettingDatKeyAndDefult.USER_NAME_KEY, SettingDatKeyAndDefult.USER_NAME_DEFULT);
		if (string.IsNullOrEmpty(userName))
		{
			userName = NameData.DEFULT_USER_NAME;
		}
		return userName;
	}

	/// <summary>
	/// ユーザー名を変更して保存
	/// </summary>
	public void ChangeUserName(string userName)
	{
		ZDatabase.instance.WriteEnc(SettingDatKeyAndDefult.USER_NAME_KEY, userName);
	}

	/// <summary>
	/// ユーザー名を設定したかどうかを読み込む
	/// </summary>
	public bool LoadIsSettingUserName()
	{
		return LoadBool(SettingDatKeyAndDefult.IS_SETTING_USER_NAME_KEY, SettingDatKeyAndDefult.IS_SETTING_USER_NAME_DEFULT);
	}

	/// <summary>
	/// ユーザー名を設定したことを保存
	/// </summary>
	public void SaveIsSettingUserName()
	{
		SaveBool(SettingDatKeyAndDefult.IS_SETTING_USER_NAME_KEY, true);
	}

	/// <summary>
	/// ミュート設定を読み込む
	/// </summary>
	public bool LoadIsMute(bool isBGM)
	{
		return LoadBool(GetIsMuteKey(isBGM), SettingDatKeyAndDefult.MUTE_DEFULT);
	}

	/// <summary>
	/// ミュート設定を保存
	/// </summary>
	public void SaveIsMute(bool isBGM, bool isMute)
	{
		SaveBool(GetIsMuteKey(isBGM), isMute);
	}

	/// <summary>
	/// BGMとSEのミュート設定のキー名
	/// </summary>
	private string GetIsMuteKey(bool isBGM)
	{
		return isBGM ? SettingDatKeyAndDefult.BGM_IS_MUTE_KEY : SettingDatKeyAndDefult.SE_IS_MUTE_KEY;
	}

	/// <summary>
	/// boolは0/1のintで保存する
	/// </summary>
	private bool LoadBool(string key, bool defult)
	{
		return ZDatabase.instance.ReadEncInt(key, defult ? 1 : 0) != 0;
	}

	private void SaveBool(string key, bool value)
	{
		ZDatabase.instance.WriteEnc(key, value ? 1 : 0);
	}
}
