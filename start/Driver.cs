// The start's commands: boot, run frames, feed typed taps, clicks and text, and print the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the simulated engine for scripted runs: each command advances EngineLoop by whole frames,
/// and Show reads the resulting scene back as text.
/// </summary>
public static class Driver
{
	/// <summary>A new world: the assets and scenes registered, the level "Load" loaded.</summary>
	public static void Boot()
	{
		// Reset comes first so that the scenes are registered into a fresh world before the Load
		// level is loaded.
		EngineLoop.Reset();
		Scenes.Register();
		Application.LoadLevel("Load");
	}

	public static void Wait(float seconds)
	{
		// Seconds become a whole number of frames by rounding; with a 0.02 s step, Wait(1) runs 50
		// frames, while Wait(0.01) rounds 0.5 to even and runs none.
		int frames = (int)Math.Round(seconds / EngineLoop.DeltaTime);
		for (int i = 0; i < frames; i++) EngineLoop.Frame();
	}

	/// <summary>Presses the finger at screen pixel x, y (origin bottom left) for one frame, then releases it.</summary>
	public static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		// The press and the release each get their own frame, so scripts see the button go down
		// and then come up.
		Input.SetMouseButton(true);
		EngineLoop.Frame();
		Input.SetMouseButton(false);
		EngineLoop.Frame();
	}

	/// <summary>Sends OnClick to the UI button that shows on the active object named name, then runs a frame.</summary>
	public static bool Click(string name)
	{
		// Only a button whose own sprite is active and visible qualifies; if several share the
		// name, the first one found is used.
		var button = Find<UIButton>().FirstOrDefault(b => b.name == name && Shows(b.GetComponent<UISprite>()));
		if (button == null) return false;
		button.SendMessage("OnClick");
		EngineLoop.Frame();
		return true;
	}

	/// <summary>Puts the text into the UIInput that shows (its label, through its panels' alpha) and submits it, then runs a frame.</summary>
	public static bool Type(string text)
	{
		var input = Find<UIInput>().FirstOrDefault(i => Shows(i.GetComponentInChildren<UILabel>()));
		if (input == null) return false;
		input.value = text;
		input.Submit();
		EngineLoop.Frame();
		return true;
	}

	private static T[] Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>();
	}

	/// <summary>
	/// Visible means active in the hierarchy with a final alpha above 0.01, and the final alpha
	/// includes the parent panels' alpha.
	/// </summary>
	private static bool Shows(UIWidget widget) { return widget.gameObject.activeInHierarchy && widget.finalAlpha > 0.01f; }

	/// <summary>The screen as text.</summary>
	public static string Show()
	{
		var text = new StringBuilder();
		text.AppendFormat(CultureInfo.InvariantCulture, "--- {0:F2} s, scene {1}", Time.time, Application.loadedLevelName);
		if (GameManager.Instance != null)
			text.AppendFormat(", state {0}, panel {1}", GameManager.Instance.StateMachine.CurrentState, CommonUIManager.Instance.CurrentUIType);
		text.AppendLine();
		// Immediate-mode drawings that have a texture are reported as a fade with their alpha; the
		// others are reported by their text.
		foreach (var drawing in GUI.drawn)
			text.AppendLine(drawing.texture != null ? "fade " + Number(drawing.color.a) : "gui \"" + drawing.text + "\"");

		var buttons = Find<UIButton>().Where(b => b.enabled && b.isEnabled && Shows(b.GetComponent<UISprite>())).ToList();
		// Labels under a button are left out, and button sprites and Target sprites are left out
		// of the sprites line, so buttons appear only by name.
		var labels = Find<UILabel>().Where(l => Shows(l) && l.text != "" && l.GetComponentInParent<UIButton>() == null);
		Line(text, "labels", labels.Select(l => l.name + " \"" + l.text + "\"" + ColorName(l.color)), " | ");
		var sprites = Find<UISprite>().Where(s => Shows(s) && s.GetComponent<UIButton>() == null && s.GetComponent<Target>() == null);
		Line(text, "sprites", sprites.Select(s => s.name + " " + Number(s.finalAlpha) + ColorName(s.color)), " | ");
		Line(text, "buttons", buttons.Select(b => b.name), " ");

		if (BGMManager.Instance != null)
		{
			var bgm = BGMManager.Instance.GetComponent<AudioSource>();
			text.Append(bgm.isPlaying ? "bgm " + bgm.clip.name + " pitch " + Number(bgm.pitch) : "bgm stopped");
			// Mute is read from the saved settings, not from the audio sources.
			if (SettingDataManager.Instance.LoadIsMute(true)) text.Append(" (muted)");
			var se = SEManager.Instance.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => " " + s.clip.name);
			text.Append(" | se" + string.Concat(se) + (SettingDataManager.Instance.LoadIsMute(false) ? " (muted)" : ""));
			text.AppendLine();
		}
		// The world part needs both a main camera and a GameManager.
		if (Camera.main == null || GameManager.Instance == null) return text.ToString();

		var camera = Camera.main;
		// Any camera position other than (0, 3, -10) is reported as a shake.
		if (camera.transform.position != new Vector3(0, 3, -10)) text.AppendLine("camera shake " + camera.transform.position);
		var player = GameManager.Instance.Player;
		// The player is listed only while active and once it has a PlayerAnimation.
		if (player.gameObject.activeInHierarchy && player.PlayerAnimation != null)
			text.AppendLine("player " + OnScreen(camera, player.transform.position) + " " + player.PlayerAnimation.CurrentAnimation + (player.IsPlayingHitStop ? " (hit stop)" : ""));
		foreach (var enemy in Find<Enemy>())
			text.AppendLine("enemy " + enemy.EnemyKey + " " + OnScreen(camera, enemy.Center.transform.position) + " hp " + enemy.CurrentHP + "/" + enemy.InitialHP + (enemy.IsAlive ? "" : " (dying)"));
		foreach (var coin in Find<Coin>())
			text.AppendLine("coin " + (Coin.CoinType)coin.Price + " " + OnScreen(camera, coin.transform.position));
		foreach (var item in Find<Item>())
			text.AppendLine("item " + OnScreen(camera, item.transform.position));
		var uiCamera = CommonUIManager.Instance.UICamera;
		// Targets are projected with the UI camera rather than the main one.
		foreach (var target in Find<Target>())
			text.AppendLine("target " + OnScreen(uiCamera, target.transform.position) + (target.IsAliveTargetedEnemy ? " on an enemy" : ""));
		Line(text, "effects", Find<Effect>().Where(e => e.Enabled).Select(e => e.name), " ");
		return text.ToString();
	}

	private static void Line(StringBuilder text, string title, IEnumerable<string> items, string separator)
	{
		var list = items.ToList();
		// An empty group prints no line at all.
		if (list.Count > 0) text.AppendLine(title + ": " + string.Join(separator, list));
	}

	private static string OnScreen(Camera camera, Vector3 position)
	{
		var point = camera.WorldToScreenPoint(position);
		// Positions are screen pixels rounded to whole numbers.
		return "(" + Math.Round(point.x) + ", " + Math.Round(point.y) + ")";
	}

	private static string Number(float value) { return value.ToString("F2", CultureInfo.InvariantCulture); }

	private static string ColorName(Color color)
	{
		var names = new Dictionary<string, Color> { { "red", Color.red }, { "green", Color.green }, { "yellow", Color.yellow }, { "blue", Color.blue }, { "gray", Color.gray }, { "black", Color.black } };
		// A color gets a name when its summed RGB difference from that color is under 0.05, with
		// alpha ignored; e.g. (0.98, 0, 0.01) differs from red by 0.03 and gives " red".
		foreach (var pair in names)
			if (Mathf.Abs(color.r - pair.Value.r) + Mathf.Abs(color.g - pair.Value.g) + Mathf.Abs(color.b - pair.Value.b) < 0.05f) return " " + pair.Key;
		return "";
	}
}
