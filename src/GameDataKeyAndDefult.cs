/*
 * Holds the default values for saved game data and the encrypted names used as storage keys. Each
 * fixed key is encrypted lazily on first access and kept in a private field. Per-status keys are
 * built from the status type's name, encrypted once per type, and kept in a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲームデータのデフォルト、及び暗号化したキー一覧
/// </summary>
public static class GameDataKeyAndDefult
{
    #region デフォルト

    /// <summary>デフォルトの所持コイン数</summary>
    public const int HAVE_COIN_DEFULT = 0;

    /// <summary>デフォルトのハイスコア値</summary>
    public const int HIGH_SCORE_DEFULT = 0;

    /// <summary>デフォルトのパワーアップ回数</summary>
    public const int POWER_UP_COUNT_DEFULT = 0;
    /// <summary>デフォルトの移動速度</summary>
    public const float SPEED_DEFULT = 5f;
    /// <summary>デフォルトのステータス</summary>
    public const float STATUS_DEFULT = 1f;
    #endregion

    #region キー

    /// <summary>暗号化されたキー名</summary>
    private static string _haveCoinKey;
    /// <summary>暗号化キー名 取得</summary>
    public static string HAVE_COIN_KEY
    {
        // The field is passed by ref, so the call can store the encrypted name there and later
        // reads can reuse it.
        get
        {
            // まだ未キャッシュの場合 ⇒ キャッシュ登録
            return Encryption.GetEncryptKey(ref _haveCoinKey, "HAVE_COIN_KEY");
        }
    }

    /// <summary>暗号化されたキー名</summary>
    private static string _highScoreKey;
    /// <summary>暗号化キー名 取得</summary>
    public static string HIGH_SCORE_KEY
    {
        get
        {
            // まだ未キャッシュの場合 ⇒ キャッシュ登録
            return Encryption.GetEncryptKey(ref _highScoreKey, "HIGH_SCORE_KEY");
        }
    }

    /// <summary>
    /// 暗号化されたキー名Dictionary
    /// </summary>
    private static Dictionary<TypeData.StatusType, string> _powerUpCountKeyDict =
        new Dictionary<TypeData.StatusType, string>();

    /// <summary>暗号化Dictionary 取得</summary>
    public static string GetPowerUpCountKey(TypeData.StatusType statusType)
    {
        // The key text is the enum member's name plus a suffix, so Speed becomes
        // "Speed_POWER_UP_COUNT_KEY" before encryption; each status type is encrypted once and
        // then served from the dictionary.
        if (!_powerUpCountKeyDict.ContainsKey(statusType))
        {
            _powerUpCountKeyDict[statusType] = Encryption.EncryptString(statusType + "_POWER_UP_COUNT_KEY");
        }

        return _powerUpCountKeyDict[statusType];
    }

    /// <summary>
    /// 暗号化されたステータスのキー名Dictionary
    /// </summary>
    private static Dictionary<TypeData.StatusType, string> _statusKeyDict =
        new Dictionary<TypeData.StatusType, string>();

    /// <summary>暗号化Dictionary 取得</summary>
    public static string GetStatusKey(TypeData.StatusType statusType)
    {
        if (!_statusKeyDict.ContainsKey(statusType))
        {
            // The "_STATUS_KEY" suffix keeps a type's status key distinct from its power-up count
            // key, although both start from the same enum name.
            _statusKeyDict[statusType] = Encryption.EncryptString(statusType + "_STATUS_KEY");
        }

        return _statusKeyDict[statusType];
    }
    #endregion
}
