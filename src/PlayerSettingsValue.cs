/// <summary>
/// Holds the product name and bundle version as string constants.
/// </summary>
public static class PlayerSettingsValue {
    public const string BUNDLE_VERSION = "1.0";
    public const string PRODUCT_NAME = "30SecHero";
}
