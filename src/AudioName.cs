/// <summary>
/// Names the game's sounds as string constants, in alphabetical order of value: two background
/// tracks prefixed BGM_ and sound effects prefixed SE_. Each value is the prefix followed by the
/// constant's words in PascalCase. For example, SE_TARGET_DISCOVERED is "SE_TargetDiscovered". Most
/// SE values equal an EffectName value with "SE_" added, as SE_ABSOLUTE_ZERO and ABSOLUTE_ZERO
/// show. SE_GET_COIN and GET_COIN_EFFECT differ, and so do SE_SMOKE and SMOKE_EFFECT.
/// </summary>
public static class AudioName {
    public const string BGM_GAME = "BGM_Game";
    public const string BGM_RESULT = "BGM_Result";
    public const string SE_ABSOLUTE_ZERO = "SE_AbsoluteZero";
    public const string SE_ACID_SHOVER = "SE_AcidShover";
    public const string SE_ATTACK1 = "SE_Attack1";
    public const string SE_ATTACK2 = "SE_Attack2";
    public const string SE_ATTACK3 = "SE_Attack3";
    public const string SE_BIGBAN = "SE_Bigban";
    public const string SE_BUTTON = "SE_Button";
    public const string SE_DESTORY = "SE_Destory";
    public const string SE_DEVIL_HAND = "SE_DevilHand";
    public const string SE_ENEMY_APPEARANCE = "SE_EnemyAppearance";
    public const string SE_FOOT_STEP = "SE_FootStep";
    public const string SE_GET_COIN = "SE_GetCoin";
    public const string SE_GROUND = "SE_Ground";
    public const string SE_ITEM_APPEARANCE = "SE_ItemAppearance";
    public const string SE_JUMP = "SE_Jump";
    public const string SE_JUMP_ATTACK = "SE_JumpAttack";
    public const string SE_PICK_ITEM = "SE_PickItem";
    public const string SE_POWER_UP = "SE_PowerUp";
    public const string SE_REEL_STOP = "SE_ReelStop";
    public const string SE_REWORD = "SE_Reword";
    public const string SE_SHINE = "SE_Shine";
    public const string SE_SMOKE = "SE_Smoke";
    public const string SE_TARGET_DISCOVERED = "SE_TargetDiscovered";
    public const string SE_TARGET_SELECTED = "SE_TargetSelected";
    public const string SE_THANDER = "SE_Thander";
    public const string SE_TIME_COUNT = "SE_TimeCount";
    public const string SE_WATER_SPLASH = "SE_WaterSplash";
    public const string SE_WIND = "SE_Wind";
}
