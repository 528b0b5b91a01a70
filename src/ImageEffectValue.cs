/// <summary>
/// All values except MOTION_BLUR_AMOUNT_BASIC tune the flash after battle start. The threshold step
/// is negative, so applying it lowers the bloom threshold.
/// </summary>
public static class ImageEffectValue {

    public const float MOTION_BLUR_AMOUNT_BASIC = 0.8f;

    /// <summary>
    /// 戦闘開始時のSunShaftsのIntensity
    /// </summary>
    public const float SUN_SHAFTS_BATTLE_START_INTENSITY = 10f;

    /// <summary>
    /// BattleStartから遷移したときのBloomFlashのIntensity
    /// </summary>
    public const float BLOOM_FLASH_INTENSITY = 10f;

    /// <summary>
    /// BattleStartから遷移したときのBloomFlashのBlurIterations
    /// </summary>
    public const int BLOOM_FLASH_BLUR_ITERATIONS = 4;

    /// <summary>
    /// BattleStartから遷移したときのBloomFlashのDistance
    /// </summary>
    public const float BLOOM_FLASH_BLUR_SAMPLE_DISTANCE = 5f;

    /// <summary>
    /// BattleStartから遷移したときのBloomFlashのthresholdの変動値
    /// </summary>
    public const float BLOOM_FLASH_THRESHOLD_INCREMENT = -0.001f;

    /// <summary>
    /// BattleStartから遷移したときのBloomFlashのthresholdの変動値を上昇させる倍率
    /// </summary>
    public const float BLOOM_FLASH_THRESHOLD_INCREMENT_UP_RATE = 2f;

    /// <summary>
    /// BattleStartから遷移したときのBloomFlashのthresholdの変動値を下げるまでの時間
    /// </summary>
    public const float BLOOM_FLASH_DELAY_TIME = 0.3f;

}
