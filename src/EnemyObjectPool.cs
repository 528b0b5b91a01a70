/*
 * Keeps reusable enemy objects grouped by name. Awake treats each Enemy already under this object
 * as a template, deactivates it and clones it to fill its list. Get hands out the first inactive
 * entry, cloning another when all are busy, then activates it, calls Init with its name and
 * registers a shadow. Release removes the shadow and deactivates the object so Get can reuse it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyObjectPool : MonoBehaviour
{
    #region 定数
    /// <summary>
    /// Three per kind by default; SamuraiFog gets LAST_ENEMY_NUM, i.e. 6.
    /// </summary>
    private const int ENEMY_NUM = 3;
    private const int LAST_ENEMY_NUM = ENEMY_NUM * 2;
    #endregion

    #region フィールド
    private Dictionary<string, List<GameObject>> _pool;
    #endregion


    #region 準備
    private void Awake()
    {
        // 初期化
        _pool = new Dictionary<string, List<GameObject>>();

        // 全ての雑魚取得
        Enemy[] enemyList = transform.GetComponentsInChildren<Enemy>();

        foreach (Enemy enemy in enemyList)
        {
            GameObject enemyRoot = enemy.gameObject;
            enemyRoot.SetActive(false);

            // 現時点で存在するオブジェクト格納
            List<GameObject> list = new List<GameObject>();
            list.Add(enemyRoot);

            int createNum = ENEMY_NUM;
            if (enemy.name == "SamuraiFog")
            {
                createNum = LAST_ENEMY_NUM;
            }

            // 指定数だけオブジェクト作成
            for (int i = 1; i < createNum; i++)
            {
                GameObject go = GameObject.Instantiate(enemyRoot) as GameObject;
                go.transform.parent = this.transform;
                // The clone gets its template's exact name; it is the pool key and the enemy key
                // passed to Init.
                go.name = enemyRoot.name;

                list.Add(go);
            }
            
            // プールに格納
            _pool[enemy.name] = list;
        }
    }
    #endregion


    #region 生成と削除
    /// <summary>
    /// 敵を生成する
    /// </summary>
    /// <param name="enemyKey">敵の管理用キー</param>
    /// <returns>敵オブジェクト</returns>
    public GameObject Get(string enemyKey)
    {
        GameObject target = null;

        // 取得できるオブジェクトを検査
        List<GameObject> list = _pool[enemyKey];
        foreach (GameObject go in list)
        {
            if (!go.activeSelf)
            {
                target = go;
                break;
            }
        }

        // もし対象がなければ、新規で生成
        if (target == null)
        {
            // All entries are busy, so the list grows by one copy of the first entry; pools never
            // shrink.
            target = GameObject.Instantiate(list[0]) as GameObject;
            target.transform.parent = this.transform;
            target.name = list[0].name;
            list.Add(target);
        }

        // 表示処理
        target.SetActive(true);
        target.GetComponent<Enemy>().Init(target.name);

      //　影設定
        GameManager.Instance.ShadowProjector.SetShadowTarget(target);

        return target;
    }

    /// <summary>
    /// オブジェクトを消す
    /// </summary>
    /// <param name="enemy"></param>
    public void Release(GameObject enemy)
    {
        //　影削除
        GameManager.Instance.ShadowProjector.DeleteShadow(enemy);

        enemy.SetActive(false);
    }
    #endregion
}
