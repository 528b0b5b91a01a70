/*
 * Keeps the field filled with enemies taken from a pool and returns them to it when they are
 * defeated or cleared. In each Update where the player can act and no item effect is running, it
 * spawns enemies until the live count reaches a limit that EnemyData derives from the running
 * spawn total, putting each at a distinct preset position and facing it toward the player.
 * DestoryEnemy pays out coins, recycles the enemy and raises OnDestoryEnemy, which other managers
 * subscribe to.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyManager : SingletonMonoBehaviour<EnemyManager>
{
	// 近すぎてはいけない敵との距離
	private const float NEAR_RANGE = 2.0F;

	[SerializeField]
	private EnemyObjectPool _enemyObjectPool;

	// 敵リスト
	private List<GameObject> _enemyList = new List<GameObject>();

	// 倒された敵のカウント
	private int _enemyCount = 0;

	/// <summary>
	/// Starts with an empty delegate, so raising it needs no null check when nobody has subscribed.
	/// </summary>
	public event Action OnDestoryEnemy = delegate { };

	/// <summary>
	/// 起動時に呼ばれる
	/// </summary>
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		EnemyData.CalcHP();
	}

	/// <summary>
	/// Resetting the spawn total takes enemy keys and the spawn limit back to the values EnemyData
	/// gives for zero.
	/// </summary>
	public void Init()
	{
		_enemyCount = 0;
	}

	void Update()
	{
		//StateMachineでステートが毎回取得したインスタンスなために下記メソッドを使っても大丈夫なように処理を追加
		if (!GameManager.Instance.GetCanControllPlayer())
		{
			return;
		}

		// アイテムを使用中は新たに生成しない
		if (ItemManager.Instance.IsUsingItem)
		{
			return;
		}

		// 敵の数上限に達しているなら何もしない
		if (_enemyList.Count >= EnemyData.GetNumLimit(_enemyCount))
		{
			return;
		}

		// プレイヤーの位置
		float playerPositionX = GameManager.Instance.Player.gameObject.transform.position.x;
		// 出現位置リスト
		var newPositionList = new List<Vector3>(EnemyData.POSITION_LIST);

		// 敵が上限に達するまでループ
		while (_enemyList.Count < EnemyData.GetNumLimit(_enemyCount))
		{
			// キーを作る
			var enemyKey = EnemyData.GetEnemyKey(_enemyCount);
			// プレハブを生成
			GameObject enemy = _enemyObjectPool.Get(enemyKey);
			// リストに加える
			_enemyList.Add(enemy);

			// 座標
			int random = UnityEngine.Random.Range(0,newPositionList.Count);
			enemy.transform.position = newPositionList[random];
			newPositionList.RemoveAt(random);


			// プレイヤーに対しての角度
			if (enemy.transform.position.x > playerPositionX)
			{
				enemy.transform.rotationY(-ValueData.ROTATION_Y);
			}
			else
			{
				enemy.transform.rotationY(ValueData.ROTATION_Y);
			}
            
			// 現れるエフェクトを作る
			GameManager.Instance.GetEffect("EnemyAppearance", enemy.transform.position, Quaternion.identity);

			// 敵の数を進める
			_enemyCount += 1;
		}

		// キラッという音を鳴らす
		SEManager.Instance.PlaySE("SE_EnemyAppearance");
	}

	// 敵を削除
	public void DestoryEnemy(GameObject enemy)
	{
		// コインを出現させる
		int coin = EnemyData.GetCoin(enemy.GetComponent<Enemy>().EnemyKey);
		// The rate multiplies first and only the product is cast to int; for example 3 coins at 1.5
		// give 4.
		coin = (int)(coin * GameManager.Instance.Player.Status.StatusDic[TypeData.StatusType.MoneyRate]);
		GameManager.Instance.GenerateCoins(coin, enemy.transform.position, false);

		// リストから削除
		_enemyList.Remove(enemy);

		// 敵が存在しないエリアへ移動
		_enemyObjectPool.Release(enemy);


		// 敵削除のイベントを発火
		OnDestoryEnemy();
	}

	// 敵のすべてを削除
	public void RemoveAllEnemy()
	{
		// Cleared enemies are released without raising OnDestoryEnemy, so they give no coins and
		// do not count toward items.
		foreach (var enemy in _enemyList)
		{
			 SEManager.Instance.PlaySE("SE_Smoke");
			// けむり
			 GameManager.Instance.GetEffect("SmokeEffect", enemy.transform.position, Quaternion.identity);
			_enemyObjectPool.Release(enemy);
		}

		_enemyList.Clear();
	}
}
