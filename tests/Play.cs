using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the game as the start does (Driver), in a fresh data folder, with the console captured.
/// </summary>
public abstract class Play : IDisposable
{
	private readonly string _dir = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
	private readonly TextWriter _console = Console.Out;
	protected readonly StringWriter Output = new StringWriter();

	protected Play()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", _dir);
		Console.SetOut(Output);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		EngineLoop.Reset();
		if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
	}

	/// <summary>Boots and waits until the Game scene shows its help screen.</summary>
	protected static void ToHelp()
	{
		Driver.Boot();
		Driver.Wait(8.5f);
	}

	/// <summary>Boots, waits out the help screen's cover and taps: the round begins.</summary>
	protected static void StartRound(Action atHelp = null)
	{
		ToHelp();
		atHelp?.Invoke();
		Driver.Wait(3.1f);
		Driver.Tap(480, 600);
	}

	protected static void Frames(int count, Action each = null)
	{
		for (int i = 0; i < count; i++)
		{
			Driver.Wait(EngineLoop.DeltaTime);
			each?.Invoke();
		}
	}

	protected static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>(); }

	protected static Enemy LiveEnemy() { return All<Enemy>().FirstOrDefault(e => e.IsAlive); }

	protected static Vector3 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	protected static void TapOn(Vector3 world)
	{
		var point = OnScreen(world);
		Driver.Tap(point.x, point.y);
	}

	/// <summary>Taps the next live enemy whenever no target is placed, for the given seconds.</summary>
	protected static void Fight(float seconds, Action each = null)
	{
		Frames((int)(seconds * 60), () =>
		{
			var enemy = LiveEnemy();
			if (enemy != null && All<Target>().Length == 0) TapOn(enemy.Center.transform.position);
			each?.Invoke();
		});
	}

	protected static TypeData.GameStateType State { get { return GameManager.Instance.StateMachine.CurrentState; } }

	protected static UILabel Label(string name) { return All<UILabel>().First(l => l.name == name); }
}
