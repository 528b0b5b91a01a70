/// <summary>
/// Names visual effects as string constants, each value being the constant's words in PascalCase;
/// for example, DEVIL_HAND is "DevilHand". Most values equal an AudioName SE_ value without its
/// "SE_" prefix. GET_COIN_EFFECT and SMOKE_EFFECT instead end in "Effect".
/// </summary>
public static class EffectName {
    public const string ABSOLUTE_ZERO = "AbsoluteZero";
    public const string ACID_SHOVER = "AcidShover";
    public const string ATTACK1 = "Attack1";
    public const string ATTACK2 = "Attack2";
    public const string ATTACK3 = "Attack3";
    public const string BIGBAN = "Bigban";
    public const string DESTORY = "Destory";
    public const string DEVIL_HAND = "DevilHand";
    public const string ENEMY_APPEARANCE = "EnemyAppearance";
    public const string GET_COIN_EFFECT = "GetCoinEffect";
    public const string GROUND = "Ground";
    public const string JUMP = "Jump";
    public const string SHINE = "Shine";
    public const string SMOKE_EFFECT = "SmokeEffect";
    public const string THANDER = "Thander";
    public const string WIND = "Wind";
}
