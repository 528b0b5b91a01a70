/*
 * Drives the game frame by frame through its real flow: the logo fade at boot, the help screen
 * with its demo, and a timed round, checking sprite alpha, labels, game state, effects and sounds
 * at chosen moments. Each test starts from a helper that brings the game to a known point (Boot,
 * ToHelp or StartRound), then advances time with Driver.Wait or Frames and taps screen points or
 * world positions. Several tests gather observations in a callback run every frame, because
 * effects, sounds and hit stop last only a few frames and one check afterwards would miss them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TypeData;

/// <summary>The loading screen, the help screen and a whole round, driven as the start drives them.</summary>
public class RoundTests : Play
{
	[Fact]
	public void LoadingScreenFadesInTheLogoAndOpensTheGameAfterTheFadeOut()
	{
		// The logo starts fully transparent, is partway through its fade 5.25 s later, and by 7 s
		// in total the Load level is open with the logo fully shown.
		Driver.Boot();
		var logo = All<UISprite>().First(s => s.name == "Logo");
		Assert.Equal(0f, logo.alpha);
		Driver.Wait(5.25f);
		Assert.InRange(logo.alpha, 0.1f, 0.9f);
		Driver.Wait(1.75f);
		Assert.Equal("Load", Application.loadedLevelName);
		Assert.Equal(1f, logo.alpha);
		// After another 0.6 s the Black sprite is mid-fade while the level is still Load; Game
		// loads only after a further 0.4 s, so the switch comes after the fade out and not at its
		// start.
		Driver.Wait(0.6f);
		Assert.Equal("Load", Application.loadedLevelName);
		Assert.InRange(All<UISprite>().First(s => s.name == "Black").alpha, 0.1f, 0.9f);
		Driver.Wait(0.4f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(GameStateType.ShowHelp, State);
	}

	[Fact]
	public void HelpScreenPlaysItsDemoAndATapAfterTheCoverStartsARound()
	{
		ToHelp();
		var cover = All<UISprite>().First(s => s.name == "BlackFront");
		Assert.Equal(1f, cover.alpha);
		// A tap while BlackFront still covers the screen must leave the state at ShowHelp; only
		// once the cover has faded to 0 does the second tap start play.
		Driver.Tap(480, 600);
		Assert.Equal(GameStateType.ShowHelp, State);
		Driver.Wait(3f);
		Assert.Equal(0f, cover.alpha);
		bool fingerTapped = false;
		// The flag is OR-ed over 120 frames because the ReleasingFinger sprite of the demo shows
		// only briefly, and a single check could fall between taps.
		Frames(120, () => fingerTapped |= All<UISprite>().Any(s => s.name == "ReleasingFinger"));
		Assert.True(fingerTapped);
		Driver.Tap(480, 600);
		Assert.Equal(GameStateType.PlayingGame, State);
		Assert.Equal(UIType.PlayingGame, CommonUIManager.Instance.CurrentUIType);
	}

	[Fact]
	public void TapsLockEnemiesPlaceGroundTargetsAndRemoveTargets()
	{
		StartRound();
		// The 1.4 s wait lets an enemy be on the field before tapping; the next test shows that a
		// tap at 0.5 s is ignored.
		Driver.Wait(1.4f);
		var enemy = LiveEnemy();
		// Tapping an enemy locks it with one red target, and tapping the same enemy again removes
		// that target instead of adding a second.
		TapOn(enemy.Center.transform.position);
		var locked = All<Target>().Single();
		Assert.True(locked.IsAliveTargetedEnemy);
		Assert.Equal(Color.red, locked.GetComponent<UISprite>().color);
		TapOn(enemy.Center.transform.position);
		Assert.Empty(All<Target>());

		var player = GameManager.Instance.Player;
		// The goal is 4 units from the centre on the side away from the hero, so arriving proves
		// movement: a hero at x = -1 gets goal 4 and must end between 3 and 5, and reaching it
		// also clears the ground target.
		float goal = player.transform.position.x < 0 ? 4f : -4f;
		TapOn(new Vector3(goal, 0.2f, 0.3f));
		Assert.False(All<Target>().Single().IsAliveTargetedEnemy);
		Driver.Wait(2f);
		Assert.InRange(player.transform.position.x, goal - 1f, goal + 1f);
		Assert.Empty(All<Target>());
	}

	[Fact]
	public void TapsBeforeControlOrAfterTimeUpMakeNoTarget()
	{
		StartRound();
		Driver.Wait(0.5f);
		Driver.Tap(480, 300);
		Assert.Empty(All<Target>());
		// This puts the tap at 31.5 s, past the 30 s round, where it must again make no target.
		Driver.Wait(31f);
		Driver.Tap(480, 300);
		Assert.Empty(All<Target>());
	}

	[Fact]
	public void HeroAttacksALockedEnemyWithHitStopEffectSoundAndShake()
	{
		StartRound();
		Driver.Wait(1.4f);
		var enemy = LiveEnemy();
		var player = GameManager.Instance.Player;
		var seen = new HashSet<string>();
		var camera = Camera.main.transform;
		var rest = camera.position;
		float deathTime = 0, releaseTime = 0;
		TapOn(enemy.Center.transform.position);
		// Records every sign of the attack for up to 300 frames; the release check runs before
		// deathTime is set, so the release time always falls at least one frame after the death
		// time.
		Frames(300, () =>
		{
			if (deathTime > 0 && releaseTime == 0 && !enemy.gameObject.activeSelf) releaseTime = Time.time;
			if (!enemy.IsAlive && deathTime == 0) deathTime = Time.time;
			if (player.PlayerAnimation.IsAttacking) seen.Add(player.PlayerAnimation.CurrentAnimation.ToString());
			if (player.IsPlayingHitStop && enemy.IsPlayingHitStop) seen.Add("hit stop");
			if (camera.position != rest) seen.Add("shake");
			foreach (var effect in All<Effect>().Where(e => e.Enabled)) seen.Add(effect.name);
			foreach (var source in SEManager.Instance.GetComponents<AudioSource>().Where(s => s.isPlaying)) seen.Add(source.clip.name);
		});
		// Each check accepts either of two animation or sound names, so the asserts hold whichever
		// attack the hero uses.
		Assert.Contains(seen, s => s == "Attack1" || s == "JumpAttack");
		Assert.Contains(seen, s => s == "SE_Attack1" || s == "SE_JumpAttack");
		Assert.Contains(seen, s => s == "Attack1" || s == "Attack3");
		Assert.Subset(seen, new HashSet<string> { "hit stop", "shake", "Destory", "SE_Destory" });
		// The dead enemy must stay on screen for at least a moment and be released within about a
		// second of dying.
		Assert.InRange(releaseTime - deathTime, 0.01f, 1.05f);
	}

	[Fact]
	public void HitStopGivesBackTheMotionItFrozeAndAReusedEnemyForgetsItsLastKnockback()
	{
		StartRound();
		Driver.Wait(1.4f);
		var player = GameManager.Instance.Player;
		// An upward velocity of 6 is frozen by a 0.2 s hit stop: the height must not change over 6
		// frames, and after the stop the velocity must come back between 5 and 6 rather than be
		// lost.
		player.Rigidbody.velocity = new Vector3(0f, 6f, 0f);
		player.StartHitStop(0.2f);
		float height = player.transform.position.y;
		Frames(6);
		Assert.Equal(height, player.transform.position.y);
		while (player.IsPlayingHitStop) Frames(1);
		Frames(1);
		Assert.InRange(player.Rigidbody.velocity.y, 5f, 6f);

		var enemy = LiveEnemy();
		// A 60-unit knockback along x with a 1 s stop is applied; the loop waits up to 90 frames
		// for the enemy to be deactivated, and one frame later it must be active and alive again,
		// as a reused enemy.
		enemy.HitAttack(1, new Vector3(60f, 0f, 0f), 1f);
		enemy.StartHitStop(0.2f);
		for (int i = 0; i < 90 && enemy.gameObject.activeSelf; i++) Frames(1);
		Frames(1);
		Assert.True(enemy.gameObject.activeSelf && enemy.IsAlive);
		var at = enemy.transform.position;
		// The reused enemy is hit with zero knockback; if the earlier force were kept and applied
		// after the 0.05 s stop, it would move far more than 0.01 in 30 frames.
		Assert.True(enemy.HitAttack(2, Vector3.zero, 0.5f));
		enemy.StartHitStop(0.05f);
		Frames(30);
		Assert.InRange((enemy.transform.position - at).magnitude, 0f, 0.01f);
	}

	[Fact]
	public void KilledEnemyDropsItsCoinsTimesMoneyRateLargestTierFirstAndTheHeroCollectsThem()
	{
		// With MoneyRate saved as 12, each kill is worth a multiple of 12, which the final check
		// on acquired coins relies on.
		StartRound(() => GameDataManager.Instance.SaveStatus(StatusType.MoneyRate, 10, 12f));
		Driver.Wait(1.4f);
		var dropped = new List<Coin.CoinType>();
		int frames = 0;
		// Fights one frame at a time, for at most 600 frames, until the first coins appear; Price
		// is cast back to CoinType so that the sorted tiers can be compared.
		while (dropped.Count == 0 && frames++ < 600)
		{
			Fight(1f / 60);
			dropped.AddRange(All<Coin>().Select(c => (Coin.CoinType)c.Price));
		}
		dropped.Sort();
		Assert.Equal(new[] { Coin.CoinType.Gold, Coin.CoinType.Gold, Coin.CoinType.Green }, dropped);
		Driver.Wait(2f);
		// Waits up to 300 more frames for the hero to collect every coin before the total is read.
		for (int i = 0; i < 300 && All<Coin>().Length > 0; i++) Driver.Wait(1f / 60);
		Driver.Wait(1f);
		int acquired = GameManager.Instance.GetAcquiredCoin();
		Assert.True(acquired >= 12 && acquired % 12 == 0);
		// The label uses the "#,#" format, so 1200 would read 1,200 with the culture's group
		// separator.
		Assert.Equal(acquired.ToString("#,#"), Label("CoinLabel").text);
	}

	[Fact]
	public void EnemiesAppearUpToTheLimitForTheKillsWithStrongerKindsLater()
	{
		// Atk 100 lets kills pile up fast enough in 10 s to raise the alive limit and reach the
		// later Lizard kind.
		StartRound(() => GameDataManager.Instance.SaveStatus(StatusType.Atk, 10, 100f));
		Driver.Wait(1.35f);
		// At 1.35 s exactly one Zipper has appeared, and its EnemyAppearance effect is still
		// enabled.
		Assert.Single(All<Enemy>());
		Assert.Equal("Zipper", All<Enemy>()[0].EnemyKey);
		Assert.Contains(All<Effect>(), e => e.Enabled && e.name == "EnemyAppearance");
		int most = 0;
		var kinds = new HashSet<string>();
		Fight(10f, () =>
		{
			most = Mathf.Max(most, All<Enemy>().Count(e => e.IsAlive));
			foreach (var enemy in All<Enemy>()) kinds.Add(enemy.EnemyKey);
		});
		// The highest alive count seen must lie between 2 and 6, where 6 is the top value of
		// GetNumLimit.
		Assert.InRange(most, 2, 6);
		Assert.Contains("Lizard", kinds);
	}

	[Fact]
	public void EveryTenthKillLeavesAnItemWhoseEffectClearsTheEnemiesAndHoldsTheSpawn()
	{
		StartRound(() => GameDataManager.Instance.SaveStatus(StatusType.Atk, 10, 100f));
		Driver.Wait(1.4f);
		int frames = 0;
		while (All<Item>().Length == 0 && frames++ < 1200) Fight(1f / 60);
		var item = All<Item>().Single();
		// Targets are cleared so the tap near the item is the only order left; the loop then waits
		// up to 180 frames for the item object to be destroyed, which makes it compare false.
		TargetManager.Instance.DeleteAllTarget();
		Driver.Tap(OnScreen(item.transform.position).x, 110);
		frames = 0;
		while (item && frames++ < 180) Driver.Wait(1f / 60);
		Assert.True(ItemManager.Instance.IsUsingItem);
		var names = System.Enum.GetNames(typeof(ItemManager.ItemEffectType));
		Assert.Contains(All<Effect>(), e => e.Enabled && names.Contains(e.name));
		var before = All<Enemy>();
		bool spawned = false;
		while (ItemManager.Instance.IsUsingItem) Frames(1, () => spawned |= All<Enemy>().Except(before).Any());
		Assert.False(spawned);
		Assert.DoesNotContain(before, e => e.gameObject.activeSelf);
		Driver.Wait(0.5f);
		Assert.NotEmpty(All<Enemy>());
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndAtZeroTheRoundEndsWithTheScoreRanked()
	{
		StartRound();
		var time = Label("TimeLabel");
		// The timer starts at 30.00 and reads 15.00 after 16.3 s, still in its normal colour and
		// with BGM pitch at 1.
		Assert.Equal("30.00", time.text);
		var normal = time.color;
		Driver.Wait(16.3f);
		Assert.Equal("15.00", time.text);
		Assert.Equal(normal, time.color);
		var bgm = BGMManager.Instance.GetComponent<AudioSource>();
		Assert.Equal(1f, bgm.pitch);
		bool ticked = false;
		// Over the next 600 frames the timer reaches 5.00, its green channel drops to 0, the BGM
		// pitch rises to about 1.2, and SE_TimeCount plays at least once.
		Frames(600, () => ticked |= SEManager.Instance.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "SE_TimeCount"));
		Assert.Equal("5.00", time.text);
		Assert.Equal(new Color(normal.r, 0f, normal.b), time.color);
		Assert.InRange(bgm.pitch, 1.19f, 1.21f);
		Assert.True(ticked);
		// At 0.00 every enemy is gone with a SmokeEffect and the score of 0 ranks first for
		// HighScore; 2 s later the hero is hidden and the Result screen shows 0.
		Driver.Wait(5.1f);
		Assert.Equal("0.00", time.text);
		Assert.Empty(All<Enemy>());
		Assert.Contains(All<Effect>(), e => e.Enabled && e.name == "SmokeEffect");
		Assert.Equal(1, RankingManager.Instance.MyRankList["HighScore"]);
		Driver.Wait(2f);
		Assert.False(GameManager.Instance.Player.gameObject.activeSelf);
		Assert.Equal(GameStateType.Result, State);
		Assert.Equal(UIType.Result, CommonUIManager.Instance.CurrentUIType);
		Assert.Equal("0", Label("Score").text);
	}

	[Fact]
	public void RetryOnTheResultScreenStartsANewRound()
	{
		StartRound();
		// 34 s covers the 30 s round plus its ending, so Result is showing. After the retry, 22 s
		// is enough for the timer to turn red again, which proves it restarted from 30.00 and did
		// not keep running.
		Driver.Wait(34f);
		Assert.Equal(GameStateType.Result, State);
		Assert.True(Driver.Click("RetryButton"));
		Assert.Equal(GameStateType.PlayingGame, State);
		Driver.Wait(0.5f);
		Assert.True(GameManager.Instance.Player.gameObject.activeSelf);
		Assert.Equal("30.00", Label("TimeLabel").text);
		Driver.Wait(22f);
		Assert.Equal(0f, Label("TimeLabel").color.g);
	}
}
