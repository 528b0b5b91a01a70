/*
 * Checks the game's pure rules: upgrade costs and status growth, enemy kind, limit, coins and HP
 * by kill count, the saved wallet, high score and statuses, and weighted random picks. Each test
 * points PERSISTENT_DATA_PATH at a fresh temp folder and resets EngineLoop, so saved data starts
 * empty. Dispose resets again, restores the earlier variable and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using S = TypeData.StatusType;

public class RuleTests : IDisposable
{
    /// <summary>
    /// A GUID keeps repeated or parallel runs from sharing a save folder.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "ruletests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Kept so that Dispose can restore whatever was set before, null included.
    /// </summary>
    private readonly string _oldDir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");

    public RuleTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", _dir);
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", _oldDir);
        if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Resets the loop before adding the component, so Instance is the new manager and not one left
    /// over from earlier in the test; the persistence test uses this to read through a second
    /// instance.
    /// </summary>
    private static GameDataManager NewManager()
    {
        EngineLoop.Reset();
        new GameObject("GameDataManager").AddComponent<GameDataManager>();
        return GameDataManager.Instance;
    }

    // --- StatusCalculator ---

    [Fact]
    public void PowerUpCost_FollowsMainFormulaAndAddsSubTermPast910()
    {
        // Counts 0 and 1 follow the main formula alone, and count 909 raises 910 to the power, so
        // the base is count + 1. At count 910 an extra term, here Pow(1, 3.36) = 1, is added and
        // must change the truncated result.
        Assert.Equal(23, StatusCalculator.GetPowerUpCost(0));
        Assert.Equal(87, StatusCalculator.GetPowerUpCost(1));
        Assert.Equal((int)(23.370415f * Mathf.Pow(910, 1.9012606f)), StatusCalculator.GetPowerUpCost(909));
        float main911 = 23.370415f * Mathf.Pow(911, 1.9012606f);
        Assert.Equal((int)(main911 + Mathf.Pow(1, 3.36f)), StatusCalculator.GetPowerUpCost(910));
        Assert.NotEqual((int)main911, StatusCalculator.GetPowerUpCost(910));
    }

    [Fact]
    public void StatusAfterPowerUp_EachTypeHasItsOwnRule()
    {
        // Atk adds the truncated (count + 1)^0.7 to the given value. Speed ignores the given value
        // and returns 5 + 0.005 × (count + 1). MoneyRate becomes count + 2.
        Assert.Equal(12f, StatusCalculator.GetStatusAfterPowerUp(S.Atk, 3, 10f)); // 10 + (int)4^0.7
        Assert.Equal(5f + 0.005f * 10, StatusCalculator.GetStatusAfterPowerUp(S.Speed, 9, 123f));
        Assert.Equal(9f, StatusCalculator.GetStatusAfterPowerUp(S.MoneyRate, 7, 99f));
    }

    [Fact]
    public void Status_StartsAtDefaultAndReplaysUpgrades()
    {
        Assert.Equal(1f, StatusCalculator.GetStatus(S.Atk, 0));
        Assert.Equal(5f, StatusCalculator.GetStatus(S.Speed, 0));
        Assert.Equal(1f, StatusCalculator.GetStatus(S.MoneyRate, 0));
        // GetStatus replays counts 0 to n-1 from the default, so Atk goes 1 → 2 → 3 → 5 → 7, and
        // MoneyRate ends at (4 - 1) + 2 = 5.
        Assert.Equal(7f, StatusCalculator.GetStatus(S.Atk, 4)); // 1 + 1 + 1 + 2 + 2
        Assert.Equal(5f + 0.005f * 4, StatusCalculator.GetStatus(S.Speed, 4));
        Assert.Equal(5f, StatusCalculator.GetStatus(S.MoneyRate, 4));
    }

    // --- EnemyData ---

    [Fact]
    public void EnemyKey_AdvancesThroughOrderWithKillCount()
    {
        Assert.Equal("Zipper", EnemyData.GetEnemyKey(0));
        // The index is kills × 17 / 50, truncated, into the enemy order; both 50 and 100000 land
        // on SamuraiFog.
        Assert.Equal("Wolf", EnemyData.GetEnemyKey(10));        // 10 * 17 / 50 = 3.4
        Assert.Equal("NinjaMetal", EnemyData.GetEnemyKey(49));  // 16.66
        Assert.Equal("SamuraiFog", EnemyData.GetEnemyKey(50));
        Assert.Equal("SamuraiFog", EnemyData.GetEnemyKey(100000));
    }

    [Fact]
    public void NumLimit_FollowsThresholds()
    {
        // int.MaxValue checks that a huge kill count still gives the top limit of 6.
        var expected = new Dictionary<int, int> { [0] = 1, [2] = 1, [3] = 2, [10] = 3, [29] = 4, [30] = 5, [40] = 6, [int.MaxValue] = 6 };
        foreach (var pair in expected)
            Assert.Equal(pair.Value, EnemyData.GetNumLimit(pair.Key));
    }

    [Fact]
    public void CoinAndHP_PerKind()
    {
        Assert.Equal(1, EnemyData.GetCoin("Zipper"));
        Assert.Equal(6, EnemyData.GetCoin("Wolf"));
        Assert.Equal(999, EnemyData.GetCoin("SamuraiFog"));

        // CalcHP fills the HP table before it is read, and each kind's HP matches a GetStatus(Atk,
        // n) value, such as n = 5 for Wolf.
        EnemyData.CalcHP();
        Assert.Equal(1, EnemyData.GetHP("Zipper"));
        Assert.Equal(10, EnemyData.GetHP("Wolf")); // GetStatus(Atk, 5)
        Assert.Equal((int)StatusCalculator.GetStatus(S.Atk, 998), EnemyData.GetHP("SamuraiFog"));
    }

    // --- GameDataManager ---

    [Fact]
    public void Wallet_IsClampedToRange()
    {
        var gdm = NewManager();
        // 999,999,000 + 5,000 is capped at 999,999,999, adding -2,000,000,000 is floored at 0, and
        // saving -5 is also floored at 0.
        gdm.AddHaveCoin(999_999_000);
        gdm.AddHaveCoin(5_000);
        Assert.Equal(999_999_999, gdm.LoadHaveCoin());
        gdm.AddHaveCoin(-2_000_000_000);
        Assert.Equal(0, gdm.LoadHaveCoin());
        gdm.SaveHaveCoin(-5);
        Assert.Equal(0, gdm.LoadHaveCoin());
    }

    [Fact]
    public void HighScore_KeepsLarger()
    {
        var gdm = NewManager();
        // A lower score does not replace the saved one, but a higher one does.
        gdm.SaveHighScore(100);
        gdm.SaveHighScore(50);
        Assert.Equal(100, gdm.LoadHighScore());
        gdm.SaveHighScore(200);
        Assert.Equal(200, gdm.LoadHighScore());
    }

    [Fact]
    public void Status_DefaultsWhenNothingSaved()
    {
        var gdm = NewManager();
        Assert.Equal(5f, gdm.LoadStatus(S.Speed));
        Assert.Equal(1f, gdm.LoadStatus(S.Atk));
        Assert.Equal(1f, gdm.LoadStatus(S.MoneyRate));
        // Every status type starts with a power-up count of 0.
        foreach (S type in Enum.GetValues(typeof(S)))
            Assert.Equal(0, gdm.LoadPowerUpCount(type));
    }

    [Fact]
    public void SaveStatus_StoresCountAndStatusOfThatTypeOnly()
    {
        var gdm = NewManager();
        // Saving Atk leaves Speed at count 0 and its default of 5.
        gdm.SaveStatus(S.Atk, 3, 7.5f);
        Assert.Equal(3, gdm.LoadPowerUpCount(S.Atk));
        Assert.Equal(7.5f, gdm.LoadStatus(S.Atk));
        Assert.Equal(0, gdm.LoadPowerUpCount(S.Speed));
        Assert.Equal(5f, gdm.LoadStatus(S.Speed));
    }

    [Fact]
    public void SavedValues_SurviveNewInstance()
    {
        var first = NewManager();
        first.AddHaveCoin(1234);
        first.SaveHighScore(77);
        first.SaveStatus(S.Speed, 9, 5.05f);

        // The second manager is a different instance, so matching values can only come from saved
        // data.
        var second = NewManager();
        Assert.NotSame(first, second);
        Assert.Equal(1234, second.LoadHaveCoin());
        Assert.Equal(77, second.LoadHighScore());
        Assert.Equal(9, second.LoadPowerUpCount(S.Speed));
        Assert.Equal(5.05f, second.LoadStatus(S.Speed));
    }

    // --- CommonCalculator ---

    [Fact]
    public void DetermineFromPercentList_CertainWeightsAlwaysPickSameIndex()
    {
        // Repeated 200 times because the pick is random: a single non-zero weight must always be
        // chosen, all-zero weights return the list count (3 here), and an empty list returns 0.
        for (int i = 0; i < 200; i++)
        {
            Assert.Equal(1, CommonCalculator.DetermineFromPercentList(new List<int> { 0, 100, 0 }));
            Assert.Equal(0, CommonCalculator.DetermineFromPercentList(new List<float> { 100f }));
            Assert.Equal(3, CommonCalculator.DetermineFromPercentList(new List<int> { 0, 0, 0 }));
            Assert.Equal(0, CommonCalculator.DetermineFromPercentList(new List<float>()));
        }
    }

    [Fact]
    public void DetectFromPercent_EdgesHoldAndFractionIsPlausible()
    {
        int hits = 0;
        // 0.5 is read as a percent, so about 100 of 20,000 tries should hit, while 100 and 0 are
        // checked on every try because they must be certain.
        for (int i = 0; i < 20000; i++)
        {
            Assert.True(CommonCalculator.DetectFromPercent(100));
            Assert.False(CommonCalculator.DetectFromPercent(0));
            Assert.False(CommonCalculator.DetectFromPercent(0f));
            if (CommonCalculator.DetectFromPercent(0.5f)) hits++;
        }
        Assert.InRange(hits, 1, 400); // expected 100; a dropped fraction gives 0
    }
}
