/*
 * Spawns a bonus item after every tenth counted enemy defeat and, when that item is destroyed,
 * starts a random item effect with its matching sound. Defeats arrive through EnemyManager's
 * OnDestoryEnemy event, so EnemyManager's instance must exist by Start. EnemyManager reads
 * IsUsingItem to pause spawning while an effect runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : SingletonMonoBehaviour<ItemManager>
{
	/// <summary>
	/// アイテムを何匹目かで生成するか
	/// </summary>
	private const int ITEM_FREQUENCY = 10;

	/// <summary>
	/// エフェクトのSEのファイル名のフォーマット　ファイルはType_SE
	/// </summary>
	private const string EFFECT_SE_FORMAT = "SE_{0}";

	public enum ItemEffectType
	{
		Bigban,
		Wind,
		Shine,
		Thander,
		AbsoluteZero,
		Ground,
		DevilHand,
		AcidShover,
	}

	// オリジナルのアイテム
	[SerializeField]
	private GameObject _orizinalItem;

	// 生成中のアイテム
	private GameObject _currentItem;
	
	//現在使っているアイテムエフェクト
	private GameObject _itemEffect;

	// 敵が倒された事をカウントしておく
	private int _determiningeCount;

	public bool IsUsingItem
	{
		get
		{
			if (_itemEffect == null)
			{
				return false;
			}

			return _itemEffect.GetComponent<Effect>().Enabled;
		}
	}

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		// The template stays inactive; only its clones are shown.
		_orizinalItem.SetActive(false);
	}

	void Start()
	{
		// 敵が攻撃を受けて消えた時に発火するイベントを登録
		EnemyManager.Instance.OnDestoryEnemy += CreateItemIfNeeded;
	}

	public void Init()
	{
		// 初期化
		_determiningeCount = 0;
	}

	// 条件を満たしていれば生成
	private void CreateItemIfNeeded()
	{
		// アイテムを生成中か使用中なら何もしない
		if (_currentItem || this.IsUsingItem)
		{
			return;
		}

		// 数をプラス
		_determiningeCount += 1;

		// 生成頻度的に条件を満たしていないなら何もしない
		if (_determiningeCount % ITEM_FREQUENCY != 0)
		{
			return;
		}

		// クローンを作る
		_currentItem = Instantiate(_orizinalItem) as GameObject;
		// ゲームオブジェクトも表示させる
		_currentItem.SetActive(true);

		GameManager.Instance.ShadowProjector.SetShadowTarget(_currentItem);


		// 生成したアイテムの初期化
		_currentItem.GetComponent<Item>().Init();
		// アイテムが消えるときに発火するイベントにアイテム効果を取得するイベントを登録
		_currentItem.GetComponent<Item>().OnDestroy += CreateItemEffect;
	}

	// アイテムを削除
	public void RemoveItem()
	{
		if (!_currentItem) return;
	
		_currentItem.GetComponent<Item>().Remove();
		_currentItem = null;
	}

	// アイテムエフェクトを生成
	private void CreateItemEffect()
	{
		// エフェクトをランダムで取得
		int type = Random.Range(0, TypeData.GetTypeNum<ItemEffectType>());
		// The enum name serves both as the effect pool key and, through EFFECT_SE_FORMAT, as the
		// sound name, so Wind plays SE_Wind.
		ItemEffectType effectType = TypeData.NoToType<ItemEffectType>(type);
		// エフェクトを生成
		_itemEffect = GameManager.Instance.GetEffect(effectType.ToString(), Vector3.zero, Quaternion.identity);
		// エフェクトを指定してSEを鳴らす
		SEManager.Instance.PlaySE(string.Format(EFFECT_SE_FORMAT, effectType.ToString()));
	}
}
