/// <summary>
/// CRITIACL_PER is a percentage, so 3 means 3 hits in 100. With CRITIACL_DAMAGE_RATE 2, a
/// 500-damage critical hit deals 1000. MAX_STATUS 99999999 fits in an int.
/// </summary>
public static class GameBalanceValue {
    /// <summary>
    /// 最大とも愛度
    /// </summary>
    public const int MAX_FRIENDSHIP = 200;

    /// <summary>
    /// ステータスの最大値
    /// </summary>
    public const int MAX_STATUS = 99999999;

    /// <summary>
    /// 上限突破する限界値
    /// </summary>
    public const int LIMIT = 125;

    /// <summary>
    /// 鍛え機能のとも愛度の上昇値
    /// </summary>
    public const int TRAINING_UP_FRIENDSHIP = 5;
    /// <summary>
    /// 鍛え機能のステータス上昇値
    /// </summary>
    public const int TRAINING_UP_STATUS = 100;

    /// <summary>
    /// 鍛えの成功時のともあい度上昇率の最大値
    /// </summary>
    public const float TRAINING_FRIENDSHIP_RATE_MAX = 2f;

    /// <summary>
    /// 会心の確率 [%]
    /// </summary>
    public const float CRITIACL_PER = 3f;

    /// <summary>
    /// 会心のダメージ上昇率
    /// </summary>
    public const float CRITIACL_DAMAGE_RATE = 2f;

    /// <summary>
    /// 極限の挑戦の最大値の上限下げ値
    /// </summary>
    public const float BATTLE_LIMIT_DECREASE_VALUE = 15f;

    /// <summary>
    /// 治療を使用することのできる上限体力[%]
    /// </summary>
    public const float CURE_RATE_LIMIT = 10f;

    /// <summary>
    /// この値を超えると生まれ変わり可能
    /// </summary>
    public const int REBORN_COUNT_STAR_BORDER = 10;

    /// <summary>
    /// 生まれ変わり時のレート
    /// </summary>
    public const float REBORN_RATE = 4.3f;

    /// <summary>
    /// 生まれ変わり時のともあい度の固定上昇値
    /// </summary>
    public const int REBORN_UP_FRIENDSHIP = 20;

}
