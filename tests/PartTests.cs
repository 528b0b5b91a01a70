using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TypeData;

/// <summary>
/// The test registers its rows under "Data/Test" with Resources.Register before adding this
/// component, so the manager finds them when it loads.
/// </summary>
public class TestTable : BasicDataManager<TestTable>
{
	protected override string GetDataFilePath() { return "Data/Test"; }
}

/// <summary>
/// The test expects this name joined to Application.persistentDataPath, which Play points at a
/// fresh temporary folder.
/// </summary>
public class TestJson : JsonDataManager<TestJson>
{
	protected override string GetDataFileName() { return "test.json"; }
}

/// <summary>The scene fader, the data managers, the image manager, the effect-pack parts, the ad test panel and the NGUI helpers.</summary>
public class PartTests : Play
{
	[Fact]
	public void SceneManagerFadesOutLoadsTheSceneFadesBackInAndIgnoresRequestsWhileFading()
	{
		Driver.Boot();
		Driver.Wait(1f);
		var scenes = SceneManager.Instance;
		Assert.Equal(2, scenes.GetSceneNum());
		// A scene number with no scene gives an empty name, and an unknown name gives 0, the same
		// number as the first scene.
		Assert.Equal("Game", scenes.SceneNoToSceneName(1));
		Assert.Equal("", scenes.SceneNoToSceneName(7));
		Assert.Equal(1, scenes.SceneNameToSceneNo("Game"));
		Assert.Equal(0, scenes.SceneNameToSceneNo("Nowhere"));
		scenes.FadeOutEnd();
		Frames(1);
		Assert.Equal("Load", Application.loadedLevelName);

		// One frame after a fade to Game starts, a single black overlay with texture is drawn, and
		// its alpha is already a little above zero.
		scenes.MoveSceneFade("Game");
		Frames(1);
		var fade = GUI.drawn.Single();
		Assert.NotNull(fade.texture);
		Assert.Equal(new Color(0, 0, 0, fade.color.a), fade.color);
		Assert.InRange(fade.color.a, 0.01f, 0.1f);
		// This second request comes while the first fade is still running, so it must be ignored:
		// the level that loads is Game, not Load. The loop steps at most 30 frames, stops as soon
		// as the level changes, and keeps the peak overlay alpha. The 1.06 limit leaves room for
		// one frame's overshoot past full black.
		scenes.MoveSceneFade("Load");
		float most = 0;
		for (int i = 0; i < 30 && Application.loadedLevelName == "Load"; i++) Frames(1, () => most = Mathf.Max(most, GUI.drawn.Single().color.a));
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Load", scenes.BeforeSceneName);
		Assert.InRange(most, 0.99f, 1.06f);
		// IsFading turns false before the overlay is gone: after 0.25 s it still shows, partly
		// transparent, and only after another 0.3 s is nothing drawn.
		Assert.True(scenes.IsFading);
		Driver.Wait(0.25f);
		Assert.False(scenes.IsFading);
		Assert.InRange(GUI.drawn.Single().color.a, 0.1f, 0.99f);
		Driver.Wait(0.3f);
		Assert.Empty(GUI.drawn);
		Driver.Wait(1f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void BasicDataManagerKeysRowsByTheirFirstColumnAndFallsBackToTheFirstEntry()
	{
		EngineLoop.Reset();
		var data = ScriptableObject.CreateInstance<BasicData>();
		// Trace of the rows: the empty row and the row with an empty first column are skipped, so
		// only "a" and "b" become keys, and the later "a" row replaces the earlier one, which is
		// why "a" gives "3".
		foreach (var row in new[] { new[] { "a", "1" }, new string[0], new[] { "", "x" }, new[] { "b", "2" }, new[] { "a", "3" } })
			data.List.Add(new BasicData.Detail { List = row.ToList() });
		Resources.Register("Data/Test", data);
		var table = new GameObject("Table").AddComponent<TestTable>();
		Assert.Equal(new[] { "a", "b" }, table.GetDataDic().Keys.OrderBy(k => k));
		Assert.Equal("3", table.GetDetailData("a").List[1]);
		Assert.Equal("2", table.GetDetailData("b").List[1]);
		// An unknown key falls back to the first entry, which is "a". It holds the replacing row,
		// so the answer is "3", not "1".
		Assert.Equal("3", table.GetDetailData("zzz").List[1]);
		Assert.True(table.ExistsData("b"));
		Assert.False(table.ExistsData(""));
	}

	[Fact]
	public void JsonDataManagerLoadsSavesAndStartsEmptyWhenTheFileIsMissingOrUnreadable()
	{
		string path = Path.Combine(Application.persistentDataPath, "test.json");
		EngineLoop.Reset();
		var json = new GameObject("Json").AddComponent<TestJson>();
		// With no file yet, the manager starts empty and at once writes "{}" to disk.
		Assert.Empty(json.DataDic);
		Assert.Equal("{}", File.ReadAllText(path));
		json.DataDic["score"] = 5;
		json.DataDic["name"] = "hero";
		json.Save();

		EngineLoop.Reset();
		json = new GameObject("Json").AddComponent<TestJson>();
		// A number saved as an int comes back as a long after reloading, so the assertion compares
		// with 5L.
		Assert.Equal(5L, json.DataDic["score"]);
		Assert.Equal("hero", json.DataDic["name"]);

		// An unreadable file is handled like a missing one: the data starts empty and the file is
		// rewritten as "{}".
		File.WriteAllText(path, "{ not json");
		EngineLoop.Reset();
		json = new GameObject("Json").AddComponent<TestJson>();
		Assert.Empty(json.DataDic);
		Assert.Equal("{}", File.ReadAllText(path));
	}

	[Fact]
	public void ImageManagerGivesTheSpriteTheAtlasHoldingItsNameOrNone()
	{
		EngineLoop.Reset();
		UIAtlas Atlas(string name, string sprite)
		{
			var atlas = new GameObject(name).AddComponent<UIAtlas>();
			atlas.spriteList.Add(new UISpriteData { name = sprite });
			// Each atlas is registered as a GameObject, which Register turns into a prefab kept
			// out of the scene.
			Resources.Register("Images/Atlas/" + name, atlas.gameObject);
			return atlas;
		}
		Atlas("Hero", "Sword");
		var ui = Atlas("UI", ImageName.ON_SPRITE_NAME);
		// A non-atlas asset in the same folder must not become a key, so the dictionary holds only
		// Hero and UI, in registration order.
		Resources.Register("Images/Atlas/Note", new Material());
		var images = new GameObject("ImageManager").AddComponent<ImageManager>();
		Assert.Equal(new[] { "Hero", "UI" }, images._atlasDic.Keys);
		var sprite = new GameObject("Icon").AddComponent<UISprite>();
		images.ChangeSprite(sprite.gameObject, ImageName.ON_SPRITE_NAME);
		Assert.Same(ui, sprite.atlas);
		Assert.Equal(ImageName.ON_SPRITE_NAME, sprite.spriteName);
		// A name that no atlas holds clears the atlas but still sets the sprite name.
		images.ChangeSprite(sprite.gameObject, "Nowhere");
		Assert.Null(sprite.atlas);
		Assert.Equal("Nowhere", sprite.spriteName);
	}

	[Fact]
	public void ItemEffectPartsRaiseTheQueueTurnTheVisualAndReportACollisionOnEachEnable()
	{
		ToHelp();
		var effect = GameManager.Instance.GetEffect("Wind", Vector3.zero, Quaternion.identity);
		var settings = effect.transform.GetChild(0).GetComponent<EffectSettings>();
		var fix = effect.GetComponentInChildren<FixShaderQueue>();
		var visual = fix.transform;
		var material = fix.GetComponent<Renderer>().sharedMaterial;
		int queue = material.renderQueue;
		var turn = visual.localRotation;
		Frames(1);
		Assert.Equal(queue + fix.AddQueue, material.renderQueue);
		// The first frame after GetEffect raises the material's queue by AddQueue once and reports
		// one collision.
		Assert.Equal(1, settings.CollisionCount);
		int turned = Quaternion.Angle(turn, visual.localRotation) > 0.5f ? 1 : 0;
		for (int i = 2; i <= 4; i++)
		{
			turn = visual.localRotation;
			effect.GetComponent<Effect>().Stop();
			// After Stop, asking for the same effect must hand back the same pooled object, and
			// each new enable adds one collision without raising the queue again.
			Assert.Same(effect, GameManager.Instance.GetEffect("Wind", Vector3.zero, Quaternion.identity));
			Frames(1);
			Assert.Equal(i, settings.CollisionCount);
			if (Quaternion.Angle(turn, visual.localRotation) > 0.5f) turned++;
		}
		// Only 3 of the 4 enables must turn the visual by more than half a degree, so one new
		// angle may land close to the old one.
		Assert.True(turned >= 3);
		Assert.Equal(queue + fix.AddQueue, material.renderQueue);

		var projector = new GameObject("Projector").AddComponent<Projector>();
		projector.material = new Material();
		projector.gameObject.AddComponent<FixShaderQueue>();
		// On a projector the queue is still 2000 after five frames and becomes 2001 only by the
		// eighth.
		Frames(5);
		Assert.Equal(2000, projector.material.renderQueue);
		Frames(3);
		Assert.Equal(2001, projector.material.renderQueue);
	}

	[Fact]
	public void MovieAdTestListsEachAdStepAndDrawsTheList()
	{
		ToHelp();
		new GameObject("AdTest").AddComponent<MovieAdTest>();
		Frames(1);
		MovieAdManager.Instance.Play();
		Driver.Wait(3.1f);
		// The second and third Play come in the same frame. Together they add only one more set of
		// four lines, and that set ends with False.
		MovieAdManager.Instance.Play();
		MovieAdManager.Instance.Play();
		Frames(1);
		Assert.Equal(new[] { "再生開始 : stand-in-network", "ロード開始", "ロード成功", "再生終了 : True",
			"再生開始 : stand-in-network", "ロード開始", "ロード成功", "再生終了 : False" },
			GUI.drawn.Select(d => d.text));
	}

	[Fact]
	public void ViewportCameraFollowsItsCornersAndTurnsOffWithoutThem()
	{
		EngineLoop.Reset();
		var source = new GameObject("Source").AddComponent<Camera>();
		// The expected rect fits a source view of 15 by 10 world units centred on the origin. The
		// corners span 3.75 of 15 in x (0.25) and 5 of 10 in y (0.5), and the lower-left corner
		// sits at (-3.75 + 7.5) / 15 = 0.25 and (-2.5 + 5) / 10 = 0.25.
		source.transform.position = new Vector3(0, 0, -10);
		var topLeft = new GameObject("TopLeft").transform;
		topLeft.position = new Vector3(-3.75f, 2.5f, 0);
		var bottomRight = new GameObject("BottomRight").transform;
		bottomRight.position = new Vector3(0, -2.5f, 0);
		var camera = new GameObject("Viewport").AddComponent<Camera>();
		var viewport = camera.gameObject.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = topLeft;
		viewport.bottomRight = bottomRight;
		Frames(1);
		Assert.Equal(new Rect(0.25f, 0.25f, 0.25f, 0.5f), camera.rect);
		Assert.Equal(0.5f, camera.orthographicSize, 4);
		Assert.True(camera.enabled);
		// Deactivating one corner is enough to turn the camera off on the next frame.
		topLeft.gameObject.SetActive(false);
		Frames(1);
		Assert.False(camera.enabled);
	}

	private static UILabel Localized(string japanese, string english)
	{
		var label = new GameObject("Localized").AddComponent<UILabel>();
		// "kept" is the text that must stay when the chosen language has no translation.
		label.text = "kept";
		var localization = label.gameObject.AddComponent<LocalizationLabel>();
		// Both texts are private fields, so reflection sets them after AddComponent.
		typeof(LocalizationLabel).GetField("_japaneseText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(localization, japanese);
		typeof(LocalizationLabel).GetField("_englishText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(localization, english);
		return label;
	}

	[Fact]
	public void LocalizationLabelShowsTheSystemLanguageAndKeepsTheTextWhenOneIsMissing()
	{
		// Application.systemLanguage reads CurrentUICulture, so the test switches it and restores
		// the old culture in finally, even when an assertion fails.
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			ToHelp();
			Assert.Equal("画面をタップして敵をねらおう", Label("HelpLabel").text);
			Assert.Equal("ユーザー名を入力してください", Label("NameTitle").text);
			// The culture changes after boot, so only the labels made below show English.
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			var english = Localized("日本語", "English");
			var noEnglish = Localized("日本語", null);
			// An empty Japanese text also keeps "kept", even though English is the language shown.
			var noJapanese = Localized("", "English");
			Frames(1);
			Assert.Equal("English", english.text);
			Assert.Equal("kept", noEnglish.text);
			Assert.Equal("kept", noJapanese.text);
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}

	[Fact]
	public void ButtonAssistantTintsItsChildrenAndSoundsOnlyOnItsOwnPanel()
	{
		ToHelp();
		var button = All<UIButton>().First(b => b.name == "SettingButton");
		var tint = new Color(0.5f, 0.25f, 1f, 1f);
		// Colouring the tween target's sprite and calling UpdateColor must pass that exact colour
		// to the button's child label.
		button.tweenTarget.GetComponent<UISprite>().color = tint;
		button.GetComponent<UIButtonAssistant>().UpdateColor();
		Assert.Equal(tint, Label("SettingButtonLabel").color);

		// A click counts as heard only when one of SEManager's sources is playing the SE_Button
		// clip.
		bool Sounds() => SEManager.Instance.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "SE_Button");
		// The panel is hidden, so send the click a tap on the button would.
		button.SendMessage("OnClick");
		Frames(1);
		Assert.False(Sounds());
		Assert.Equal(UIType.ShowHelp, CommonUIManager.Instance.CurrentUIType);
		button.isEnabled = true;
		button.SendMessage("OnClick");
		// Even with the button enabled, no sound plays while the help screen is current.
		Assert.False(Sounds());
		// The sound and the switch to Setting come only after the Result UI is current and its
		// panel has had 0.6 s to show.
		CommonUIManager.Instance.ChangeUI(UIType.Result);
		Driver.Wait(0.6f);
		Assert.True(Driver.Click("SettingButton"));
		Assert.True(Sounds());
		Assert.Equal(UIType.Setting, CommonUIManager.Instance.CurrentUIType);
	}
}
