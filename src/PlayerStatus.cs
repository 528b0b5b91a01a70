/*
 * Holds the player's stats and the landing-recoil timer. Awake fills every StatusType with a
 * default, and Init loads saved values and sets the recoil length from Speed. UpdateStatus, called
 * each frame by Player, keeps the timer full while airborne and drains it on the ground. So
 * isLandingRecoil stays true for a short time after each landing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStatus : MonoBehaviour
{
    #region 変数
    // 着地のけぞり用定数
    private const float LANDING_RECOIL_BASIS = 0.2f;
    private const float LANDING_RECOIL_RATE  = 5f;
    private float _landingRecoil;
    private float _landingRecoilCurrent;

    // プレイヤーの能力値
    private Dictionary<TypeData.StatusType, float> _statusDic = new Dictionary<TypeData.StatusType, float>();
    #endregion

    #region プロパティ
    // プレイヤーの能力の管理
    public Dictionary<TypeData.StatusType, float> StatusDic { get { return _statusDic; } }

    /// <summary>
    /// 地面にいるか
    /// </summary>
    public bool IsGround { get { return transform.position.y <= 0.6f; } }

    /// <summary>
    /// 着地のけぞり中か
    /// </summary>
    public bool isLandingRecoil { get { return _landingRecoilCurrent > 0; } }
    #endregion


    #region 初期化
    private void Awake()
    {
        // Enum分の要素を作成
        foreach (TypeData.StatusType type in System.Enum.GetValues(typeof(TypeData.StatusType)))
        {
            _statusDic[type] = GameDataKeyAndDefult.STATUS_DEFULT;
        }
    }

    public void Init()
    {
        // ステータス取得
        foreach (TypeData.StatusType type in System.Enum.GetValues(typeof(TypeData.StatusType)))
        {
            _statusDic[type] = GameDataManager.Instance.LoadStatus(type);
        }

        // のけぞり設定
        _landingRecoil = LANDING_RECOIL_BASIS;
        // Recoil = 0.2 * (default / speed)^5. Speed 10% above default gives 0.2 / 1.1^5 ≈ 0.124 s.
        _landingRecoil *= Mathf.Pow(GameDataKeyAndDefult.SPEED_DEFULT / _statusDic[TypeData.StatusType.Speed], LANDING_RECOIL_RATE);
    }
    #endregion

    #region 更新処理
    /// <summary>
    /// ステータス更新処理
    /// </summary>
    public void UpdateStatus()
    {
        if (IsGround)
        {
            // Drains by frame time and stops at zero, which ends isLandingRecoil.
            _landingRecoilCurrent = Mathf.Max(_landingRecoilCurrent - Time.deltaTime, 0f);
        }
        else
        {
            // Held at full length in the air, so every landing starts a fresh recoil.
            _landingRecoilCurrent = _landingRecoil;
        }
    }
    #endregion
}
