/// <summary>
/// Builds nested folder paths by compile-time concatenation, so each nested constant extends its
/// parent. For example, PREFABS_EFFECT_ITEM_EFFECT is "Prefabs/Effect/ItemEffect". None starts with
/// "Assets/" or ends with a slash, unlike DirectoryPath, so a "/" must go between a path and a file
/// name. ENLPROJ and SHADERS stand alone.
/// </summary>
public static class ResourcesDirectoryPath {
    public const string AUDIO = "Audio";
    public const string AUDIO_BGM = AUDIO + "/BGM";
    public const string AUDIO_SE = AUDIO + "/SE";
    public const string AUDIO_SECOMMON = AUDIO_SE + "/Common";
    public const string AUDIO_SEGAME = AUDIO_SE + "/Game";
    public const string AUDIO_SEITEM_EFFECT = AUDIO_SE + "/ItemEffect";
    public const string AUDIO_SEPOWER_UP = AUDIO_SE + "/PowerUp";
    public const string ENLPROJ = "en.lproj";
    public const string IMAGES = "Images";
    public const string IMAGES_ATLAS = IMAGES + "/Atlas";
    public const string IMAGES_ATLAS_UI = IMAGES_ATLAS + "/UI";
    public const string PREFABS = "Prefabs";
    public const string PREFABS_EFFECT = PREFABS + "/Effect";
    public const string PREFABS_EFFECT_ITEM_EFFECT = PREFABS_EFFECT + "/ItemEffect";
    public const string PREFABS_ENEMY = PREFABS + "/Enemy";
    public const string PREFABS_UI = PREFABS + "/UI";
    public const string SHADERS = "Shaders";
}
