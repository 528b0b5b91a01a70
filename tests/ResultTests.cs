/*
 * Plays whole rounds through Driver up to the Result screen, then presses its buttons and types
 * names as the start program does. ToResult sets the wallet and a high Atk while the help screen
 * shows, fights and waits for the Result state. The assertions read labels, saved values through
 * the data managers, and the console captured by Play, where the stub Application prints URLs and
 * share text. Each test starts in its own fresh data folder, and a second boot in the same test
 * reuses that folder, so saved data survives a restart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TypeData;

/// <summary>The Result screen's jobs, driven by clicks and typing as the start drives them.</summary>
public class ResultTests : Play
{
	/// <summary>A round with the given wallet and Atk, fought for the given seconds, up to the Result screen.</summary>
	private static void ToResult(int wallet = 0, float fightSeconds = 0)
	{
		StartRound(() =>
		{
			GameDataManager.Instance.AddHaveCoin(wallet);
			GameDataManager.Instance.SaveStatus(StatusType.Atk, 0, 100f);
		});
		Driver.Wait(1.4f);
		Fight(fightSeconds);
		for (int i = 0; i < 2400 && State != GameStateType.Result; i++) Driver.Wait(1f / 60);
		Driver.Wait(0.45f);
	}

	private static AudioSource Bgm { get { return BGMManager.Instance.GetComponent<AudioSource>(); } }

	[Fact]
	public void ResultShowsTheRoundAndCountsTheWalletAndBestUp()
	{
		ToResult(0, 6f);
		int score = GameManager.Instance.GetAcquiredCoin();
		// The guard matters because "#,#" formats 0 as an empty string, so the Score check below
		// needs a score above zero.
		Assert.True(score > 2);
		Assert.Equal("Retrieving", Label("RankLabel").text);
		Assert.Equal(score.ToString("#,#"), Label("Score").text);
		Assert.Equal("New record!", Label("NewRecord").text);
		// On a new best, the Score label shows the round and no high-score title appears. The
		// wallet and the best score are saved right away, but the wallet label counts up over
		// later frames.
		Assert.DoesNotContain(All<UILabel>(), l => l.name == "HighScoreTitle");
		Assert.Equal(score, GameDataManager.Instance.LoadHaveCoin());
		Assert.Equal(score, GameDataManager.Instance.LoadHighScore());
		var wallet = new HashSet<string>();
		// More than two different wallet texts over 90 frames show that the label counts up and
		// does not jump straight to the end value.
		Frames(90, () => wallet.Add(Label("WalletLabel").text));
		Assert.True(wallet.Count > 2);
		Assert.Equal(score.ToString("#,#"), Label("WalletLabel").text);
		Assert.Equal(score.ToString("#,#"), Label("HighScoreLabel").text);
		Assert.Equal("No.1", Label("RankLabel").text);
		// 23 is the level-1 Atk price asserted in the power-up test; the glow is expected exactly
		// when the score can pay for it.
		Assert.Equal(score >= 23, All<UISprite>().Any(s => s.name == "PowerUpGlow"));

		Driver.Click("RetryButton");
		// A retry played with no taps ends with a score of 0. That round's Result must show the
		// old best, no new-record label and no reward.
		Driver.Wait(34f);
		Assert.Equal("0", Label("Score").text);
		Assert.Equal(score.ToString("#,#"), Label("HighScore").text);
		Assert.DoesNotContain(All<UILabel>(), l => l.name == "NewRecord");
		Assert.Equal(0, GameManager.Instance.RewardCoin);
	}

	[Fact]
	public void RankLabelShowsTheRankWithAnArrowAgainstTheLastOne()
	{
		ToHelp();
		var rank = ResultUIManager.Instance.RankLabel;
		var label = rank.GetComponent<UILabel>();
		// Send switches the user, posts a score and refreshes the label, then waits a second for
		// it to update.
		void Send(string user, int score)
		{
			SettingDataManager.Instance.ChangeUserName(user);
			RankingManager.Instance.SendRanking(SettingValue.RankingType.HighScore, score);
			rank.UpdateRank();
			Driver.Wait(1f);
		}
		Send("A", 100);
		Assert.Equal("No.1", label.text);
		// The arrow compares with the rank shown before, not with that user's own last rank. A is
		// 1 and B's 50 ranks second, so "No.2↓". B's 150 then takes the top: "No.1↑" in red. C's
		// 10 is third, down from 1: "No.3↓" in blue.
		Send("B", 50);
		Assert.Equal("No.2↓", label.text);
		Send("B", 150);
		Assert.Equal("No.1↑", label.text);
		Assert.Equal(Color.red, label.color);
		Send("C", 10);
		Assert.Equal("No.3↓", label.text);
		Assert.Equal(Color.blue, label.color);
		// C's 5 is below C's 10, so C stays third; an unchanged rank shows "→" in white.
		Send("C", 5);
		Assert.Equal("No.3→", label.text);
		Assert.Equal(Color.white, label.color);
	}

	[Fact]
	public void PowerUpsSpendTheWalletAndTheNextRoundUsesThem()
	{
		ToResult(200);
		Assert.True(Driver.Click("PowerUpButton"));
		Driver.Wait(0.5f);
		Assert.Equal(UIType.PowerUp, CommonUIManager.Instance.CurrentUIType);
		// A level label shows the stored count plus one: count 0 shows "1" here, and count 998
		// shows "999" in the next test.
		Assert.Equal("1", Label("AtkLevel").text);
		Assert.Equal("23", Label("AtkPrice").text);
		Driver.Click("AtkUpButton");
		Assert.Equal("2", Label("AtkLevel").text);
		Assert.Equal("87", Label("AtkPrice").text);
		// 200 - 23 = 177 after the first Atk level; Speed and MoneyRate then cost 46 together,
		// leaving 131.
		Assert.Equal(177, GameDataManager.Instance.LoadHaveCoin());
		Driver.Click("SpeedUpButton");
		Driver.Click("MoneyRateUpButton");
		Assert.Equal(131, GameDataManager.Instance.LoadHaveCoin());
		Assert.Equal(1, GameDataManager.Instance.LoadPowerUpCount(StatusType.MoneyRate));
		Assert.Equal(2f, GameDataManager.Instance.LoadStatus(StatusType.MoneyRate));
		// One Speed level gives 5.005, which fits 5 plus 0.005 per level; at count 998 this is 5 +
		// 0.005 × 999 = 9.995.
		Assert.Equal(5.005f, GameDataManager.Instance.LoadStatus(StatusType.Speed));
		Driver.Click("PowerUpCloseButton");
		Driver.Wait(0.5f);
		Assert.Equal(UIType.Result, CommonUIManager.Instance.CurrentUIType);

		Driver.Click("RetryButton");
		Driver.Wait(1.4f);
		var status = GameManager.Instance.Player.Status.StatusDic;
		Assert.Equal(101f, status[StatusType.Atk]);
		// Gravity scales with Speed over 5: -20 × 5.005 / 5 = -20.02.
		Assert.Equal(-20f * 5.005f / 5f, Physics.gravity.y, 3);
		var dropped = 0;
		// The round is fought one frame at a time until the first coins appear; with MoneyRate at
		// 2, that first drop must be exactly two coins.
		for (int frame = 0; frame < 600 && dropped == 0; frame++)
		{
			Fight(1f / 60);
			dropped = All<Coin>().Length;
		}
		Assert.Equal(2, dropped);
	}

	[Fact]
	public void PowerUpButtonsDoNothingOverTheWalletOrAtTheMaximum()
	{
		ToResult(30);
		GameDataManager.Instance.SaveStatus(StatusType.Speed, 998, 9.995f);
		Driver.Click("PowerUpButton");
		Driver.Wait(0.5f);
		Driver.Click("AtkUpButton");
		// 30 - 23 = 7, and the next Atk level costs 87, more than the wallet holds, so the second
		// click changes neither the wallet nor the level.
		Assert.Equal(7, GameDataManager.Instance.LoadHaveCoin());
		Driver.Click("AtkUpButton");
		Assert.Equal(7, GameDataManager.Instance.LoadHaveCoin());
		Assert.Equal("2", Label("AtkLevel").text);
		// At count 998 Speed is at its top, and Click reports false for its button.
		Assert.False(Driver.Click("SpeedUpButton"));
		Assert.Equal("999", Label("SpeedLevel").text);
	}

	[Fact]
	public void RewardedAdStopsTheMusicAndPaysAboutSixTimesTheRoundCoins()
	{
		ToResult(0, 6f);
		Driver.Wait(1f);
		int score = GameManager.Instance.GetAcquiredCoin();
		int reward = GameManager.Instance.RewardCoin;
		// The reward must lie between 5.5 and 6.5 times the round's coins, truncated to ints.
		Assert.InRange(reward, (int)(score * 5.5f), (int)(score * 6.5f));
		Assert.Equal(reward.ToString("#,#") + " Coins", Label("RewardLabel").text);
		Assert.True(Driver.Click("AdButton"));
		// Tapping the ad stops the music at once and does not open the ad window.
		Assert.False(Bgm.isPlaying);
		Assert.False(ResultUIManager.Instance.MovieAdWindow.IsOpen);
		Driver.Wait(3.1f);
		Assert.True(Bgm.isPlaying);
		Driver.Wait(1f);
		// About a second after the music is back, reward coins show on the layer drawn above the
		// UI. They are gone 3 s later, and by then the wallet holds the round's coins plus the
		// reward, since it started at 0.
		Assert.Contains(All<Coin>(), c => c.gameObject.layer == LayerNo.PRIOR_TO_UI);
		Driver.Wait(3f);
		Assert.Empty(All<Coin>());
		Assert.Equal(score + reward, GameDataManager.Instance.LoadHaveCoin());
	}

	[Fact]
	public void AdWindowShowsOnTheFirstResultAndEveryThirdAfterAndCloses()
	{
		ToResult();
		var ad = ResultUIManager.Instance.MovieAdWindow;
		Assert.False(ad.IsOpen);
		// A reward is set first so the window has something to offer; four updates must show it
		// only on the first and the fourth.
		GameManager.Instance.CalcRewardCoin(10);
		var shown = new List<bool>();
		for (int i = 0; i < 4; i++)
		{
			ad.UpdateUI();
			shown.Add(ad.IsOpen);
		}
		Assert.Equal(new[] { true, false, false, true }, shown);
		Driver.Wait(0.1f);
		Assert.True(Driver.Click("AdCloseButton"));
		Assert.False(ad.IsOpen);
	}

	[Fact]
	public void RankingAsksForANameOnceThenShowsTheBoard()
	{
		ToResult();
		// Typing does nothing while no name input is open.
		Assert.False(Driver.Type("Mallory"));
		Driver.Click("RankingButton");
		Driver.Wait(0.5f);
		Assert.Equal(UIType.UserNameInput, CommonUIManager.Instance.CurrentUIType);
		// The first Ranking tap asks for a name, with NoName preset. After that prompt is closed,
		// the next tap prints the board to the console without asking again.
		Assert.Equal("NoName", Label("NameLabel").text);
		Driver.Click("NameCloseButton");
		Driver.Wait(0.5f);
		Driver.Click("RankingButton");
		Assert.Contains("Ranking HighScore:\n1. NoName 0", Output.ToString().Replace("\r", ""));

		// Once a name has been asked for, a later tap stays on Result.
		Driver.Click("RankingButton");
		Assert.Equal(UIType.Result, CommonUIManager.Instance.CurrentUIType);
		CommonUIManager.Instance.ChangeUI(UIType.UserNameInput);
		Driver.Wait(0.5f);
		Assert.True(Driver.Type("Hero"));
		Assert.Equal("Hero", SettingDataManager.Instance.LoadUserName());
		// An empty name falls back to NoName.
		Driver.Type("");
		Assert.Equal("NoName", SettingDataManager.Instance.LoadUserName());
	}

	[Fact]
	public void ShareSavesAScreenshotAndSharesTheResultASecondLater()
	{
		ToResult();
		var image = Path.Combine(Application.persistentDataPath, "image.png");
		Driver.Click("ShareButton");
		// The first Share tap writes image.png at once, but the share text must not appear before
		// 0.5 s.
		Assert.True(File.Exists(image));
		// This second tap comes within that second, yet exactly one "Share:" line may ever be
		// printed.
		Driver.Click("ShareButton");
		Driver.Wait(0.5f);
		Assert.DoesNotContain("Share:", Output.ToString());
		Driver.Wait(0.6f);
		var output = Output.ToString().Replace("\r", "");
		Assert.Contains("Share: #30SecHero\nScore: 0\nBest: 0", output);
		Assert.Contains("Share image: " + image + " (exists)", output);
		Assert.Single(output.Split('\n'), line => line.StartsWith("Share: "));
	}

	[Fact]
	public void DeveloperWindowOpensItsAddresses()
	{
		ToResult();
		Driver.Click("DevelopButton");
		Driver.Wait(0.5f);
		Assert.Equal(UIType.Develop, CommonUIManager.Instance.CurrentUIType);
		// The stub OpenURL prints each address, so the order of the printed lines follows the
		// order of the clicks: the Twitter and Review buttons open the same address, and the mail
		// body carries the device name, escaped with Uri.EscapeDataString.
		foreach (var button in new[] { "AllAppButton", "TwitterButton", "ReviewButton", "MailButton" }) Driver.Click(button);
		var urls = Output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL: ")).ToList();
		Assert.Equal("OpenURL: http://developer-home.example/", urls[0].Trim());
		Assert.Equal("OpenURL: https://twitter.com/example_developer", urls[1].Trim());
		Assert.Equal(urls[1], urls[2]);
		Assert.StartsWith("OpenURL: mailto:contact@developer-home.example?subject=30SecHero&body=", urls[3]);
		Assert.Contains("Device%20%20%20%3A%20" + System.Uri.EscapeDataString(SystemInfo.deviceName), urls[3]);
		Driver.Click("DevelopCloseButton");
		Assert.Equal(UIType.Result, CommonUIManager.Instance.CurrentUIType);
	}

	[Fact]
	public void SettingsMuteAndUnmuteTheMusicAndTheSounds()
	{
		ToResult();
		Driver.Click("SettingButton");
		Driver.Wait(0.5f);
		// The Bgm button stops the music and saves the music mute, which LoadIsMute(true) reads.
		Driver.Click("BgmButton");
		Assert.False(Bgm.isPlaying);
		Assert.True(SettingDataManager.Instance.LoadIsMute(true));
		Driver.Click("SeButton");
		Driver.Wait(0.6f);
		// After the SE mute, unmuting the music must not play any sound, although a button tap
		// otherwise plays SE_Button.
		Driver.Click("BgmButton");
		Assert.True(Bgm.isPlaying);
		Assert.False(SettingDataManager.Instance.LoadIsMute(true));
		Assert.DoesNotContain(SEManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying);
		Assert.True(SettingDataManager.Instance.LoadIsMute(false));
		Driver.Click("SettingCloseButton");
		Assert.Equal(UIType.Result, CommonUIManager.Instance.CurrentUIType);
	}

	[Fact]
	public void SaveDataSurvivesARestartUnderEncryptedKeyNames()
	{
		// 100 - 23 = 77 after one Atk level. The name and the music mute are also saved before
		// ToHelp boots again in the same data folder.
		ToResult(100);
		Driver.Click("PowerUpButton");
		Driver.Wait(0.5f);
		Driver.Click("AtkUpButton");
		CommonUIManager.Instance.ChangeUI(UIType.UserNameInput);
		Driver.Wait(0.5f);
		Driver.Type("Hero");
		CommonUIManager.Instance.ChangeUI(UIType.Setting);
		Driver.Wait(0.5f);
		Driver.Click("BgmButton");

		ToHelp();
		Assert.Equal(77, GameDataManager.Instance.LoadHaveCoin());
		Assert.Equal("2", Label("AtkLevel").text);
		Assert.Equal("Hero", Label("NameLabel").text);
		Assert.True(SettingDataManager.Instance.LoadIsMute(true));
		var saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "ZDatabase.json"));
		Assert.DoesNotContain("HAVE_COIN", saved);
		Assert.DoesNotContain("Hero", saved);
		Assert.Contains(Encryption.EncryptString("HAVE_COIN_KEY"), saved.Replace("\\u002B", "+").Replace("\\u002F", "/"));
	}
}
