/*
 * Formulas for power-ups: the cost of the next power-up, and a stat's value after a number of
 * them. GetStatus replays GetStatusAfterPowerUp from the default once per past power-up, so a
 * change to either affects the other.
 */
using UnityEngine;

public static class StatusCalculator
{
    // パワーアップコスト計算用定数
    private const float COST_COEFFICIENT        = 23.370415f;   // パワーアップコストの係数
    private const float COST_MAIN_MULTIPLIER    = 1.9012606f;   // パワーアップコストのメインの乗数
    private const float COST_SUB_MULTIPLIER     = 3.36f;        // パワーアップコストのサブの乗数
    private const int   COST_SUB_MULTIPLIER_ORDER = 910;         // サブの乗数を考慮し始める順番

    // ステータス計算用定数
    private const float ATK_CORRECTION = 0.7f;                  // 攻撃用の補正係数
    private const float MOVE_SPEED_ADD_VALUE = 0.005f;          // 移動速度上昇加算値


    #region パワーアップコスト
    /// <summary>
    /// 次のパワーアップコスト取得
    /// </summary>
    /// <param name="powerUpCount">パワーアップ回数(0 から開始)</param>
    /// <returns>パワーアップコスト</returns>
    public static int GetPowerUpCost(int powerUpCount)
    {
        int powerUpLevel = powerUpCount + 1;
        // Cost = 23.37 * level^1.90 with level = count + 1. Count 0 gives 23; count 1 gives 23.37
        // * 3.736 ≈ 87.
        float powerUpCost = COST_COEFFICIENT * Mathf.Pow(powerUpLevel, COST_MAIN_MULTIPLIER);

        // 一定回数を越えたらサブの乗数分を加算する
        if (powerUpLevel > COST_SUB_MULTIPLIER_ORDER) 
        {
            // Above level 910 an extra (level - 910)^3.36 is added, e.g. +1 at level 911.
            powerUpCost += Mathf.Pow(powerUpLevel - COST_SUB_MULTIPLIER_ORDER, COST_SUB_MULTIPLIER);
        }

        // The cast truncates the fraction, e.g. 87.3 becomes 87.
        return (int)powerUpCost;
    }
    #endregion


    #region 成長後のステータス
    /// <summary>
    /// 個別ステータス強化
    /// </summary>
    /// <param name="statusType">ステータスタイプ</param>
    /// <param name="powerUpCount">パワーアップ回数</param>
    /// <param name="status">現在のステータス</param>
    /// <returns>個別のステータス</returns>
    public static float GetStatusAfterPowerUp(TypeData.StatusType statusType, int powerUpCount, float status)
    {
        // 攻撃力
        if (statusType == TypeData.StatusType.Atk)
        {
            // Adds (count + 1)^0.7 truncated to int: count 0 → +1, count 1 → 2^0.7 ≈ 1.62 → +1,
            // count 2 → 3^0.7 ≈ 2.16 → +2.
            return status + 1 * (int)Mathf.Pow(powerUpCount + 1, ATK_CORRECTION);
        }

        // 移動速度
        if (statusType == TypeData.StatusType.Speed)
        {
            // Speed ignores the current value and depends only on the count: default + 0.005 *
            // (count + 1).
            return GameDataKeyAndDefult.SPEED_DEFULT + MOVE_SPEED_ADD_VALUE * (powerUpCount+1);
        }
        
        // 金額取得率
        if (statusType == TypeData.StatusType.MoneyRate)
        {
            // The money rate depends only on the count: count + 2.
            return powerUpCount + 2;
        }

        // 基本ステータス
        return status + 1;
    }
    #endregion


    #region 現在のステータス
    /// <summary>
    /// 現在のレベルのステータス計算
    /// </summary>
    /// <param name="statusType">ステータスタイプ</param>
    /// <param name="powerUpCount">パワーアップ回数</param>
    /// <returns>現在のステータス</returns>
    public static float GetStatus(TypeData.StatusType statusType, int powerUpCount)
    {
        float status = GameDataKeyAndDefult.STATUS_DEFULT;

        // 移動速度
        if (statusType == TypeData.StatusType.Speed)
        {
            status = GameDataKeyAndDefult.SPEED_DEFULT;
        }

        // Replays power-ups 0 to count - 1. Speed with count 3 ends at default + 0.015.
        for (int i = 0; i < powerUpCount; i++)
        {
            status = GetStatusAfterPowerUp(statusType, i, status);
        }

        return status;
    }
    #endregion
}
