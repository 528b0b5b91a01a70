/// <summary>
/// The FORMAT strings with {0} take one argument, e.g. string.Format(TOWN_BACK_FORMAT, 2) gives
/// "TownBack2". The two ATLAS formats have no placeholder, so formatting returns them unchanged.
/// </summary>
public static class ImageName {

    /// <summary>
    /// 鍛え画面の背景画像
    /// </summary>
    public const string TRAINING_BACK = "Training";

    /// <summary>
    /// 街画面の背景画像フォーマット
    /// </summary>
    public const string TOWN_BACK_FORMAT = "TownBack{0}";

    /// <summary>
    /// ダンジョン画面の背景画像フォーマット
    /// </summary>
    public const string DUNGEON_BACK_FORMAT = "DungeonBack{0}";

    /// <summary>
    /// オフの時のスプライト
    /// </summary>
    public const string OFF_SPRITE_NAME = "Btn_on";

    /// <summary>
    /// オンの撮りのスプライト
    /// </summary>
    public const string ON_SPRITE_NAME = "btn_off";

    /// <summary>
    /// ライトONボタンの画像名フォーマット
    /// </summary>
    public const string LIGHT_BUTTON_IMAGE_NAME_FORMAT = "{0}Light";

    /// <summary>
    /// 勇者のアトラス名フォーマット
    /// </summary>
    public const string HERO_ATLAS_NAME_FORMAT = "Hero";

    /// <summary>
    /// 敵のアトラス名フォーマット
    /// </summary>
    public const string ENEMY_ATLAS_NAME_FORMAT = "Enemy";
}
