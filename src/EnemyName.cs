/// <summary>
/// エネミー名
/// </summary>
public static class EnemyName {
    /// <summary>
    /// Eighteen enemy names in six families of three: a base name, then two variants whose values
    /// add a suffix to it, as in Lizard, LizardIce and LizardPurple.
    /// </summary>
    public const string LIZARD = "Lizard";
    public const string LIZARD_ICE = "LizardIce";
    public const string LIZARD_PURPLE = "LizardPurple";
    public const string NINJA = "Ninja";
    public const string NINJA_BLACK = "NinjaBlack";
    public const string NINJA_METAL = "NinjaMetal";
    public const string SAMURAI = "Samurai";
    public const string SAMURAI_BLACK = "SamuraiBlack";
    public const string SAMURAI_FOG = "SamuraiFog";
    public const string SCORPION = "Scorpion";
    public const string SCORPION_GREEN = "ScorpionGreen";
    public const string SCORPION_SILVER = "ScorpionSilver";
    public const string WOLF = "Wolf";
    public const string WOLF_BROWN = "WolfBrown";
    public const string WOLF_MUD = "WolfMud";
    /// <summary>
    /// Families, and the variants within each family, run in alphabetical order of value, and
    /// ZIPPER closes the list.
    /// </summary>
    public const string ZIPPER = "Zipper";
    public const string ZIPPER_BLACK = "ZipperBlack";
    public const string ZIPPER_YELLOW = "ZipperYellow";
}
