// The start's part of Unity's work: the assets and the two scenes, "Load" and "Game", built in
// plain code as the scene files would hold them. Art is left out: sprites are blank, clips silent.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Make;

internal static class Scenes
{
	public static readonly Color Navy = new Color(0.1f, 0.1f, 0.3f);

	public static void Register()
	{
		EngineLoop.Build(RegisterAssets);
		EngineLoop.RegisterScene("Load", BuildLoad);
		EngineLoop.RegisterScene("Game", BuildGame);
	}

	private static void RegisterAssets()
	{
		var sceneData = ScriptableObject.CreateInstance<SceneData>();
		sceneData.list.Add(new SceneData.Param { No = 0, Name = "Load" });
		sceneData.list.Add(new SceneData.Param { No = 1, Name = "Game" });
		Resources.Register("SceneData", sceneData);

		foreach (var field in typeof(AudioName).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			var name = (string)field.GetValue(null);
			bool bgm = name.StartsWith("BGM_");
			Resources.Register((bgm ? "Audio/BGM/" : "Audio/SE/") + name, new AudioClip { name = name, length = bgm ? 60f : 0.5f });
		}

		Resources.Register("Prefabs/Coin", CoinPrefab());
		Resources.Register("Prefabs/UI/Target", TargetPrefab());
		Resources.Register("Prefabs/Shadow", Obj("Shadow"));
	}

	private static GameObject CoinPrefab()
	{
		var go = Obj("Coin");
		go.layer = LayerNo.COIN;
		var body = go.Add<Rigidbody>();
		body.useGravity = false;
		go.Box(new Vector3(0.4f, 0.4f, 0.4f), true);
		go.Renderer();
		go.Add<MoveCoin>();
		var trail = Obj("Trail", go.transform).Add<TrailRenderer>();
		var coin = go.Add<Coin>().Wire("_trail", trail);
		foreach (var tier in new[] { "gold", "green", "blue", "red", "bronze", "silver", "black" })
		{
			coin.Wire("_" + tier + "Material", new Material { name = tier });
			coin.Wire("_" + tier + "TrailMaterial", new Material { name = tier + "Trail" });
		}
		Center(go.transform, 0);
		return go;
	}

	private static GameObject TargetPrefab()
	{
		var go = Sprite("Target", null, 0, 0, Color.green).gameObject;
		go.layer = LayerNo.COMMON_UI;
		go.Box(new Vector3(0.2f, 0.2f, 1f), true);
		var scale = go.Add<TweenScale>();
		scale.from = Vector3.one;
		scale.to = new Vector3(0.8f, 0.8f, 0.8f);
		var rotation = go.Add<TweenRotation>();
		rotation.to = new Vector3(0, 0, -90);
		var color = go.Add<TweenColor>();
		foreach (UITweener tween in new UITweener[] { scale, rotation, color })
		{
			tween.duration = 0.1f;
			tween.enabled = false;
		}
		go.Add<Target>().Wire("_tweenScale", scale).Wire("_tweenRotation", rotation).Wire("_tweenColor", color);
		return go;
	}

	// Scene "Load": the loading screen, and the object kept across loads with the scene fader.
	private static void BuildLoad()
	{
		var screen = Obj("LoadToGame");
		var back = Sprite("Back", screen.transform, 0, 0, Navy);
		var black = Sprite("Black", screen.transform, 0, 0, Color.black);
		var logo = Sprite("Logo", screen.transform, 0, 0.2f, Color.white);
		var progress = Label("ProgressLabel", screen.transform, "", 0, -0.8f);
		screen.Add<LoadToGame>().Wire("_back", back).Wire("_blackSprite", black).Wire("_logo", logo).Wire("_progressLabel", progress);

		var sceneManager = Obj("SceneManager");
		sceneManager.Add<SceneManager>();
		sceneManager.Add<FadeTransition>();
	}

	// Scene "Game".
	private static void BuildGame()
	{
		var mainCamera = Obj("Main Camera", null, 0, 3, -10);
		mainCamera.tag = "MainCamera";
		mainCamera.Add<Camera>().orthographicSize = 4.5f;
		mainCamera.Add<CameraController>();

		var ground = Obj("Ground");
		ground.layer = LayerNo.GROUND;
		ground.Box(new Vector3(60, 1, 10), false, new Vector3(0, -0.5f, 0));

		var player = BuildPlayer();
		var gameManager = Obj("GameManager");
		var effects = Obj("EffectObjectPool", gameManager.transform).Add<EffectObjectPool>();
		effects.Wire("_orizinalEffects", BuildEffects(effects.transform));
		var shadows = Obj("ShadowProjector", gameManager.transform).Add<ShadowProjector>().Wire("_shadowPrefab", Resources.Load("Prefabs/Shadow"));
		var coins = Obj("CoinPool", gameManager.transform).Add<CoinPool>();
		gameManager.Add<GameManager>()
			.Wire("_effectObjectPool", effects).Wire("_shadowProjector", shadows).Wire("_coinPool", coins).Wire("_player", player)
			.Wire("_enemyPhysicMaterial", new PhysicMaterial { name = "Enemy", dynamicFriction = 0.6f })
			.Wire("_cadaverPhysicMaterial", new PhysicMaterial { name = "Cadaver", dynamicFriction = 0.1f });

		var enemyManager = Obj("EnemyManager");
		var pool = Obj("EnemyObjectPool", enemyManager.transform, 0, -20, 0);
		foreach (var field in typeof(EnemyName).GetFields(BindingFlags.Public | BindingFlags.Static)) BuildEnemy((string)field.GetValue(null), pool.transform);
		enemyManager.Add<EnemyManager>().Wire("_enemyObjectPool", pool.Add<EnemyObjectPool>());

		var itemManager = Obj("ItemManager");
		var item = Obj("Item", itemManager.transform, 0, 0.6f, 0.3f);
		item.layer = LayerNo.ITEM;
		item.Box(new Vector3(0.8f, 0.8f, 0.8f), true);
		item.Renderer();
		item.Add<Item>();
		Center(item.transform, 0);
		itemManager.Add<ItemManager>().Wire("_orizinalItem", item);

		foreach (var manager in new[] { typeof(BGMManager), typeof(SEManager), typeof(GameDataManager), typeof(SettingDataManager),
			typeof(RankingManager), typeof(SocialManager), typeof(DevelopmentManager) })
			Obj(manager.Name).AddComponent(manager);
		var ads = Obj("MovieAdManager");
		ads.Add<MovieAdManager>().Wire("_movieRewardUtility", ads.Add<AdfurikunMovieRewardUtility>());

		var targetPanel = UI.Build();
		Obj("TargetManager").Add<TargetManager>().Wire("_targetPanel", targetPanel);
	}

	private static Player BuildPlayer()
	{
		var go = Obj("Player", null, -20, 0, 0.3f);
		go.layer = LayerNo.PLAYER;
		go.Add<Rigidbody>();
		go.Box(new Vector3(0.8f, 1.5f, 0.8f), false, new Vector3(0, 0.75f, 0));
		go.Animation(("Idle", 1f), ("Run", 0.8f), ("Jump", 1.2f), ("Attack1", 0.6f), ("Attack2", 0.6f), ("Attack3", 0.8f), ("JumpAttack", 0.8f));
		Center(go.transform, 0.75f);
		var model = Obj("Model", go.transform, 0, 0.75f, 0);
		model.Renderer();
		model.Add<OutsideProcessOfPlayer>();
		var sword = Obj("Sword", go.transform, 0, 0.8f, 0.7f);
		sword.Box(new Vector3(1.4f, 1.6f, 1.4f), true);
		var trail = Obj("Trail", sword.transform);
		trail.Add<TrailRenderer>();
		return go.Add<Player>().Wire("_sword", sword.Add<Sword>().Wire("_swordTrail", trail));
	}

	private static void BuildEnemy(string name, Transform pool)
	{
		var go = Obj(name, pool);
		go.tag = "Enemy";
		go.layer = LayerNo.ENEMY;
		go.Add<Rigidbody>().useGravity = false;
		var box = go.Box(Vector3.one, false, new Vector3(0, 0.5f, 0));
		go.Animation(("Idle", 1f), ("Damage", 0.6f), ("Death", 1f));
		var center = Center(go.transform, 0.5f);
		var model = Obj("Model", go.transform, 0, 0.5f, 0);
		model.Renderer();
		model.Add<OutsideDestory>();
		go.Add<Enemy>().Wire("_collider", box).Wire("_center", center);
	}

	private static readonly Dictionary<string, float> EFFECT_TIME = new Dictionary<string, float>
	{
		{ "Attack1", 0.3f }, { "Attack2", 0.3f }, { "Attack3", 0.4f }, { "Jump", 0.4f }, { "SmokeEffect", 0.8f },
	};

	// The effect prototypes: an Effect whose first child is its on/off switch.
	private static GameObject BuildEffects(Transform parent)
	{
		var originals = Obj("OriginalEffects", parent);
		var names = new List<string>();
		foreach (var field in typeof(EffectName).GetFields(BindingFlags.Public | BindingFlags.Static)) names.Add((string)field.GetValue(null));
		foreach (var itemType in System.Enum.GetNames(typeof(ItemManager.ItemEffectType)))
			if (!names.Contains(itemType)) names.Add(itemType);
		foreach (var name in names)
		{
			bool itemEffect = System.Enum.IsDefined(typeof(ItemManager.ItemEffectType), name);
			var effect = Obj(name, originals.transform);
			effect.Add<Effect>().Wire("_duration", itemEffect ? 2f : EFFECT_TIME.TryGetValue(name, out var time) ? time : 0.5f);
			var effectSwitch = Obj("Switch", effect.transform);
			if (name == EffectName.GET_COIN_EFFECT)
			{
				Obj("Sparkle", effectSwitch.transform).Add<ParticleSystem>();
				Obj("Flash", effectSwitch.transform).Add<ParticleSystem>();
			}
			else if (name.StartsWith("Attack")) Obj("Slash", effectSwitch.transform).Add<ParticleEmitter>();
			if (!itemEffect) continue;
			Obj("Volume", effectSwitch.transform, 0, 3.5f, 0.3f).Box(new Vector3(16, 10, 4), true).gameObject.Add<EnemyDestroyer>();
			effectSwitch.Add<EffectSettings>();
			var visual = Obj("Visual", effectSwitch.transform, 0, 3, 0);
			visual.Renderer();
			visual.Add<FixShaderQueue>();
			visual.Add<RandomRotateOnStart>();
			Obj("Collision", visual.transform).Add<OnStartSendCollision>();
		}
		return originals;
	}
}
