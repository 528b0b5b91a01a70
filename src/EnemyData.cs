using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵データ
/// </summary>
public static class EnemyData
{
    #region セットする敵の種類を増やすリミット
    /// <summary>
    /// 敵の種類の数が増えるリミットの数
    /// </summary>
    private const int APPEAR_LAST_ENEMY_COUNT = 50;

    /// <summary>
    /// 敵が出現する位置
    /// </summary>
    public readonly static List<Vector3> POSITION_LIST = new List<Vector3>()
    {
        new Vector3(-3, 1, 0.3f),
        new Vector3(-3, 2, 0.3f),
        new Vector3(-3, 3, 0.3f),

        new Vector3(-1.5f, 1, 0.3f),
        new Vector3(-1.5f, 2, 0.3f),
        new Vector3(-1.5f, 3, 0.3f),

        new Vector3(0, 1, 0.3f),
        new Vector3(0, 2, 0.3f),
        new Vector3(0, 3, 0.3f),

        new Vector3(1.5f, 1, 0.3f),
        new Vector3(1.5f, 2, 0.3f),
        new Vector3(1.5f, 3, 0.3f),

        new Vector3(3, 1, 0.3f),
        new Vector3(3, 2, 0.3f),
        new Vector3(3, 3, 0.3f),

    };

    /// <summary>
    /// 敵の種類の出現順のリスト
    /// </summary>
    private readonly static List<string> APPER_ORDER_LIST = new List<string>()
    {
        "Zipper",
        "Lizard",
        "Scorpion",
        "Wolf",
        "Ninja",
        "Samurai",
        "ZipperYellow",
        "LizardPurple",
        "ScorpionGreen",
        "WolfBrown",
        "NinjaBlack",
        "SamuraiBlack",
        "ZipperBlack",
        "LizardIce",
        "ScorpionSilver",
        "WolfMud",
        "NinjaMetal",
        "SamuraiFog",

    };

    /// <summary>
    /// ターゲットの数ごとのセットする種類の数の制限の値
    /// 要素数+1がセットしたいターゲットの数になる
    /// </summary>
    private readonly static List<int> NUM_LIMIT_LIST = new List<int>()
    {
        //0匹は表示非可能
        0,
        //1匹セット用
        0,
        //2匹セット用
        3,
        //3～5体
        10,
        //6~13体
        20,
        //14~34体
        30,
        //35体~
        40,
    };

    /// <summary>
    /// コインの数ごとのセットする数の制限の値
    /// 要素数が現在のコイン数になる
    /// </summary>
    private readonly static List<int> COIN_NUM_LIST = new List<int>()
    {
        1, 2, 3,
        6,14,35,
        62, 96, 137, 187, 245, 313, 391, 479, 578, 689, 812, 999
    };
    #endregion

    /// <summary>
    /// HPリスト
    /// </summary>
    private static List<int> HP_LIST;

    /// <summary>
    /// HPのリストを計算する
    /// </summary>
    public static void CalcHP()
    {
        HP_LIST = new List<int>();
        foreach (var coin in COIN_NUM_LIST)
        {
            int roundCount = coin - 1;
            int enemyHp = (int)StatusCalculator.GetStatus(TypeData.StatusType.Atk, roundCount);

            HP_LIST.Add(enemyHp);
        }
    }

    /// <summary>
    /// 敵のキーを取得する
    /// </summary>
    /// <returns>敵のキー</returns>
    public static string GetEnemyKey(int count)
    {
        float enemyKeyCount = count / ((float)APPEAR_LAST_ENEMY_COUNT / (APPER_ORDER_LIST.Count - 1));
        enemyKeyCount = Mathf.Min(enemyKeyCount, APPER_ORDER_LIST.Count - 1);
        return APPER_ORDER_LIST[(int)enemyKeyCount];
    }

    /// <summary>
    /// ターゲットの数から何種類相手を出現させるかまでの制限を返す
    /// </summary>
    /// <param name="count">ターゲットの数</param>
    /// <returns>制限の値</returns>
    public static int GetNumLimit(int count)
    {
        int enemyNum = 1;

        for (int i = 1; i < NUM_LIMIT_LIST.Count; i++)
        {
            if (count >= NUM_LIMIT_LIST[i])
            {
                enemyNum = i;
            }
            else
            {
                break;
            }
        }

        return enemyNum;
    }

    /// <summary>
    /// 指定種類の敵をセットした時の獲得コイン
    /// </summary>
    /// <param name="enemyKey">計算したい敵の種類のキー</param>
    /// <returns>獲得できるはずのコイン</returns>
    public static int GetCoin(string enemyKey)
    {
#if DEBUG0

        return 100000;

#else

        int roundCount = APPER_ORDER_LIST.IndexOf(enemyKey);
        return COIN_NUM_LIST[roundCount];

#endif

    }

    /// <summary>
    /// 指定種類の敵をセットした時のHP
    /// </summary>
    /// <param name="enemyKey">計算したい敵の種類のキー</param>
    /// <returns>HP</returns>
    public static int GetHP(string enemyKey)
    {
        int roundCount = APPER_ORDER_LIST.IndexOf(enemyKey);
        return HP_LIST[roundCount];
    }
}
