// The start's build of the Game scene's UI: CommonUIManager (kept across loads) with the UI
// cameras and the seven panels, wired as the scene file would wire them.
using System.Collections.Generic;
using UnityEngine;
using static Make;
using static TypeData;

internal static class UI
{
	/// <summary>Builds the UI and returns the panel that targets are placed on.</summary>
	public static GameObject Build()
	{
		var root = Obj("CommonUIManager", null, 100, 0, 0);
		root.layer = LayerNo.COMMON_UI;
		var uiCamera = Obj("UICamera", root.transform);
		uiCamera.tag = "UICamera";
		uiCamera.layer = LayerNo.COMMON_UI;
		var camera = uiCamera.Add<Camera>();
		camera.orthographicSize = 1f;
		camera.nearClipPlane = -10f;
		uiCamera.Add<UICamera>();
		var prior = Obj("PriorToUICamera", root.transform).Add<Camera>();
		prior.transform.position = new Vector3(0, 3, -10);
		prior.orthographicSize = 4.5f;

		var help = Window<Window>("HelpPanel", root.transform);
		BuildHelp(help.transform);
		var playing = Window<Window>("PlayingGamePanel", root.transform);
		var targetPanel = BuildPlaying(playing.gameObject);
		var powerUp = BuildPowerUp(root.transform);
		var result = BuildResult(root.transform);
		var develop = BuildDevelop(root.transform);
		var setting = BuildSetting(root.transform);
		var userName = BuildUserName(root.transform);

		root.Add<CommonUIManager>()
			.Wire("_helpPanel", help).Wire("_playingGamePanel", playing).Wire("_resultPanel", result).Wire("_powerUpPanel", powerUp)
			.Wire("_developPanel", develop).Wire("_settingPanel", setting).Wire("_userNameInputPanel", userName)
			.Wire("_priorToUICamera", prior).Wire("_uiCamera", camera);
		return targetPanel;
	}

	private static void BuildHelp(Transform panel)
	{
		Localized("HelpLabel", panel, "画面をタップして敵をねらおう", "Tap the screen to aim at enemies", 0, 0.8f);
		var points = new List<Vector3> { new Vector3(-0.8f, -0.3f, 0), new Vector3(-0.3f, 0.2f, 0), new Vector3(0.3f, -0.2f, 0), new Vector3(0.8f, 0.3f, 0) };
		var targets = new List<GameObject>();
		for (int i = 1; i < points.Count; i++) targets.Add(Sprite("HelpTarget" + i, panel, points[i].x, points[i].y, Color.green).gameObject);
		var finger = Sprite("Finger", panel, 0, 0, Color.white);
		var tapped = Sprite("TappedFinger", finger.transform, 0, 0, Color.white);
		var releasing = Sprite("ReleasingFinger", finger.transform, 0, 0, Color.white);
		var black = Sprite("BlackFront", panel, 0, 0, Color.black);
		Obj("HelpAnimation", panel).Add<HelpAnimation>()
			.Wire("_blackFront", black).Wire("_finger", finger.gameObject).Wire("_tappedFinger", tapped.gameObject)
			.Wire("_releasingFinger", releasing.gameObject).Wire("_movePointList", points).Wire("_targetList", targets);
	}

	private static GameObject BuildPlaying(GameObject panel)
	{
		var time = Label("TimeLabel", panel.transform, "30.00", 0, 0.85f);
		time.color = Color.yellow;
		var blink = time.gameObject.Add<TweenScale>();
		blink.from = new Vector3(1.3f, 1.3f, 1.3f);
		blink.to = Vector3.one;
		blink.duration = 0.5f;
		var coin = Label("CoinLabel", panel.transform, "0", 1.1f, 0.85f).gameObject.Add<CountUpLabel>();
		panel.Add<PlayingGameUIManger>()
			.Wire("_timeLabel", time.gameObject.Add<TimeLabel>().Wire("_animationList", new List<UITweener> { blink }))
			.Wire("_coinLabel", coin).Wire("_hpBarPanel", Obj("HpBarPanel", panel.transform));
		return Obj("TargetPanel", panel.transform);
	}

	private static Window BuildResult(Transform root)
	{
		var window = Window<Window>("ResultPanel", root);
		var panel = window.transform;
		var highScore = Label("HighScoreLabel", panel, "0", -1.1f, 0.85f).gameObject.Add<CountUpLabel>();
		var wallet = Label("WalletLabel", panel, "0", 1.1f, 0.85f).gameObject.Add<CountUpLabel>();
		var rank = Label("RankLabel", panel, "", 0, 0.85f).gameObject.Add<RankLabel>()
			.Wire("_rankUpColor", Color.red).Wire("_rankDonwColor", Color.blue).Wire("_normalColor", Color.white);
		var labels = Obj("ResultLabel", panel, 0, 0.4f);
		var result = labels.Add<ResultLabel>()
			.Wire("_scoreTitleLabel", Localized("ScoreTitle", labels.transform, "スコア：", "Score: ", -0.3f, 0.1f))
			.Wire("_scoreLabel", Label("Score", labels.transform, "0", 0.3f, 0.1f))
			.Wire("_highScoreTitleLabel", Localized("HighScoreTitle", labels.transform, "ベスト：", "Best: ", -0.3f, -0.1f))
			.Wire("_highScoreLabel", Label("HighScore", labels.transform, "0", 0.3f, -0.1f))
			.Wire("_newRecordLabel", Localized("NewRecord", labels.transform, "新記録！", "New record!", 0, -0.1f));
		var glow = Sprite("PowerUpGlow", panel, 0.5f, -0.5f, Color.yellow).gameObject;
		var buttons = new Dictionary<string, UIButton>();
		string[] names = { "RetryButton", "DevelopButton", "SettingButton", "RankingButton", "PowerUpButton", "ShareButton" };
		string[] texts = { "Retry", "Developer", "Settings", "Ranking", "Power up", "Share" };
		for (int i = 0; i < names.Length; i++) buttons[names[i]] = Button(names[i], panel, texts[i], UIType.Result, -1.25f + 0.5f * i, -0.7f);

		var ad = Window<MovieAdWindow>("MovieAdWindow", panel);
		var adButton = Button("AdButton", ad.transform, "Watch a movie", UIType.Result, 0, -0.2f);
		var slide = adButton.gameObject.Add<TweenPosition>();
		slide.from = new Vector3(0, -1.2f, 0);
		slide.to = new Vector3(0, -0.2f, 0);
		slide.duration = 0.3f;
		slide.enabled = false;
		ad.Wire("_adButton", adButton).Wire("_rewordLabel", Label("RewardLabel", ad.transform, "", 0, 0)).Wire("_viewAnimation", slide);
		Button("AdCloseButton", ad.transform, "Close", UIType.Result, 0.6f, 0.3f, ad);

		window.gameObject.Add<ResultUIManager>()
			.Wire("_highScoreLabel", highScore).Wire("_rankLabel", rank).Wire("_coinLabel", wallet).Wire("_resultLabel", result)
			.Wire("_powerUpButtonGlow", glow).Wire("_movieAdWindow", ad)
			.Wire("_retryButton", buttons["RetryButton"].gameObject).Wire("_devButton", buttons["DevelopButton"].gameObject)
			.Wire("_settingButton", buttons["SettingButton"].gameObject).Wire("_rankingButton", buttons["RankingButton"].gameObject)
			.Wire("_powerUpButton", buttons["PowerUpButton"].gameObject).Wire("_shareButton", buttons["ShareButton"].gameObject);
		return window;
	}

	private static Window BuildPowerUp(Transform root)
	{
		var window = Window<PowerUpWindow>("PowerUpPanel", root);
		var panel = window.transform;
		var menus = new PowerUpMenu[3];
		string[] names = { "Atk", "Speed", "MoneyRate" };
		for (int i = 0; i < 3; i++)
		{
			var menu = Obj(names[i] + "Menu", panel, 0, 0.4f - 0.4f * i);
			Label(names[i] + "Title", menu.transform, names[i], -1f, 0);
			menus[i] = menu.Add<PowerUpMenu>().Wire("_statusType", (StatusType)i)
				.Wire("_lvLabel", Label(names[i] + "Level", menu.transform, "1", -0.4f, 0))
				.Wire("_priceLabel", Label(names[i] + "Price", menu.transform, "0", 0.2f, 0))
				.Wire("_upButton", Button(names[i] + "UpButton", menu.transform, "Up", UIType.PowerUp, 0.9f, 0));
		}
		window.Wire("_closeButton", Button("PowerUpCloseButton", panel, "Back", UIType.PowerUp, 1.2f, 0.8f).gameObject)
			.Wire("_coinLabel", Label("PowerUpWalletLabel", panel, "0", 0, 0.8f).gameObject.Add<CountUpLabel>())
			.Wire("_atkUpMenu", menus[0]).Wire("_spdUpMenu", menus[1]).Wire("_moneyRateUpMenu", menus[2]);
		return window;
	}

	private static Window BuildDevelop(Transform root)
	{
		var window = Window<DevelopWindow>("DevelopPanel", root);
		var panel = window.transform;
		window.Wire("_allAppButton", Button("AllAppButton", panel, "All apps", UIType.Develop, -0.9f, 0).gameObject)
			.Wire("_twitterButton", Button("TwitterButton", panel, "Twitter", UIType.Develop, -0.3f, 0).gameObject)
			.Wire("_reviewButton", Button("ReviewButton", panel, "Review", UIType.Develop, 0.3f, 0).gameObject)
			.Wire("_mailButton", Button("MailButton", panel, "Mail", UIType.Develop, 0.9f, 0).gameObject)
			.Wire("_closeButton", Button("DevelopCloseButton", panel, "Back", UIType.Develop, 1.2f, 0.8f).gameObject);
		return window;
	}

	// The setting panel's buttons are wired in the scene, as an inspector would.
	private static Window BuildSetting(Transform root)
	{
		var window = Window<Window>("SettingPanel", root);
		Button("BgmButton", window.transform, "BGM", UIType.Setting, -0.4f, 0)
			.OnClick(() => BGMManager.Instance.SetIsMute(!SettingDataManager.Instance.LoadIsMute(true)));
		Button("SeButton", window.transform, "SE", UIType.Setting, 0.4f, 0)
			.OnClick(() => SEManager.Instance.SetIsMute(!SettingDataManager.Instance.LoadIsMute(false)));
		Button("SettingCloseButton", window.transform, "Back", UIType.Setting, 1.2f, 0.8f)
			.OnClick(() => CommonUIManager.Instance.ChangeUI(UIType.Result));
		return window;
	}

	private static Window BuildUserName(Transform root)
	{
		var window = Window<Window>("UserNamePanel", root);
		var input = Obj("NameInput", window.transform).Add<UIInput>();
		Obj("UserNameInput", window.transform).Add<UserNameInput>()
			.Wire("_input", input).Wire("_label", Label("NameLabel", input.transform, "", 0, 0));
		Localized("NameTitle", window.transform, "ユーザー名を入力してください", "Enter your user name", 0, 0.5f);
		Button("NameCloseButton", window.transform, "OK", UIType.UserNameInput, 0, -0.5f)
			.OnClick(() => CommonUIManager.Instance.ChangeUI(UIType.Result));
		return window;
	}
}
