using UnityEngine;

/// <summary>
/// Developer switches, all const, so changing one needs a recompile. GAME_TIME, ITEM_TYPE and
/// MONE_VALUE only matter when TOTAL is on. The POWER_UP_COUNT values only matter with
/// EVERY_TIME_REWARD and the matching FIX_ flag. MONE_VALUE 900000000 is below the int maximum of
/// about 2147483647, so it fits.
/// </summary>
public static class Cheat
{
    /// <summary>
    /// チートを全て反映するフラグ
    /// </summary>
    public const bool TOTAL = false;

    /// <summary>
    /// データをリセットするか
    /// </summary>
    public const bool DATA_RESET = false;

    /// <summary>
    /// FPSを表示するか
    /// </summary>
    public const bool IS_FPS_VIWE = false;

    /// <summary>
    /// 言語を英語にするか
    /// </summary>
    public const bool IS_ENGLISH = false;

    /// <summary>
    /// SEを鳴らさないか
    /// </summary>
    public const bool NO_SE = false;

    /// <summary>
    /// BGMを流さないか
    /// </summary>
    public const bool NO_BGM = false;

    /// <summary>
    /// セーブデータを暗号化しないか
    /// </summary>
    public const bool NO_ENCRYPT = false;

    /// <summary>
    /// CHEATでは時間を3秒にします。
    /// </summary>
    public const bool CHANGE_GAME_TIME = false;

    /// <summary>
    /// ゲームの時間: ※Total=OFFのときに設定する必要な値はありません。
    /// </summary>
    public const float GAME_TIME = 3f;


    // ---------- アイテム＆お金周りの設定 ------------

    /// <summary>
    /// アイテムを毎回同じ物にするか
    /// </summary>
    public const bool EVERY_TIME_ITME = false;

    /// <summary>
    /// 特定のアイテムで固定するか
    /// </summary>
    public const bool FIX_ITEM = false;

    /// <summary>
    /// アイテムのタイプ ※Total=OFFのときに設定する必要な値はありません。
    /// </summary>
    public const ItemManager.ItemEffectType ITEM_TYPE = ItemManager.ItemEffectType.Wind;
    
    /// <summary>
    /// リザルトのスタートにするか
    /// </summary>
    public const bool IS_STARTING_RESULT = false;

    /// <summary>
    /// 特定の金額に固定するか
    /// </summary>
    public const bool FIX_MONEY = false;

    /// <summary>
    /// 値段 ※Total=OFFのときに設定する必要な値はありません。
    /// </summary>
	public const int MONE_VALUE = 900000000;


    // ---------- パワーアップ画面周りの設定 ------------

    /// <summary>
    /// パワーアップ画面を毎回出るようにするか
    /// </summary>
    public const bool EVERY_TIME_REWARD = false;

    /// <summary>
    /// 特定の攻撃力アップに固定するか
    /// </summary>
    public const bool FIX_ATK = false;

    /// <summary>
    /// 特定のスピードアップに固定するか
    /// </summary>
    public const bool FIX_SPEED = false;

    /// <summary>
    /// 特定のお金のレートアップに固定するか
    /// </summary>
    public const bool FIX_MONEY_RATE = false;

    /// <summary>
    /// 攻撃力アップ回数: ※EVERY_TIME_REWARD & FIX_ATK = ONのときに設定する必要な値はありません。
    /// </summary>
    public const int ATK_POWER_UP_COUNT = 999;

    /// <summary>
    /// スピードアップ回数: ※EVERY_TIME_REWARD & FIX_SPEED = ONのときに設定する必要な値はありません。
    /// </summary>
    public const int SPEED_POWER_UP_COUNT = 999;

    /// <summary>
    /// お金のレートアップ回数: ※EVERY_TIME_REWARD & FIX_MONEY_RATE = ONのときに設定する必要な値はありません。
    /// </summary>
    public const int MONEY_RATE_POWER_UP_COUNT = 999;
}
