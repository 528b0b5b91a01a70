/*
 * Holds the default values for saved settings and the encrypted names used as their storage keys.
 * Each key name is encrypted on first access and cached in its own private field, which is passed
 * by ref to the encryption helper.
 */
using UnityEngine;

/// <summary>
/// 設定データのデフォルト、及び暗号化したキー一覧
/// </summary>
public static class SettingDatKeyAndDefult
{
    #region デフォルト

    /// <summary>デフォルトのミュート設定</summary>
    public const bool MUTE_DEFULT = false;
    /// <summary>デフォルトのユーザー名</summary>
    public const string USER_NAME_DEFULT = "";
    /// <summary>デフォルトのユーザー名を設定したかどうか</summary>
    public const bool IS_SETTING_USER_NAME_DEFULT = false;

    #endregion

    #region キー

    /// <summary>暗号化されたキー名</summary>
    private static string _seIsMuteKey;
    /// <summary>暗号化キー名 取得</summary>
    public static string SE_IS_MUTE_KEY
    {
        // SE and BGM mute settings use separate keys, so each can be muted on its own.
        get
        {
            // まだ未キャッシュの場合 ⇒ キャッシュ登録
            return Encryption.GetEncryptKey(ref _seIsMuteKey, "SE_IS_MUTE_KEY");
        }
    }

    /// <summary>暗号化されたキー名</summary>
    private static string _bgmIsMuteKey;
    /// <summary>暗号化キー名 取得</summary>
    public static string BGM_IS_MUTE_KEY
    {
        get
        {
            // まだ未キャッシュの場合 ⇒ キャッシュ登録
            return Encryption.GetEncryptKey(ref _bgmIsMuteKey, "BGM_IS_MUTE_KEY");
        }
    }

    /// <summary>暗号化されたキー名</summary>
    private static string _userNameKey;
    /// <summary>暗号化キー名 取得</summary>
    public static string USER_NAME_KEY
    {
        get
        {
            // まだ未キャッシュの場合 ⇒ キャッシュ登録
            return Encryption.GetEncryptKey(ref _userNameKey, "USER_NAME_KEY");
        }
    }

    /// <summary>暗号化されたキー名</summary>
    private static string _isSettingUserNameKey;
    /// <summary>暗号化キー名 取得</summary>
    public static string IS_SETTING_USER_NAME_KEY
    {
        // This flag is stored apart from the user name, so having chosen a name can be told apart
        // from a name that is still the empty default.
        get
        {
            // キャッシュされていない場合、キャッシュを作成
            return Encryption.GetEncryptKey(ref _isSettingUserNameKey, "IS_SETTING_USER_NAME_KEY");
        }
    }
    #endregion
}
