/*
 * Reads and writes the player's saved coins, high score and per-status power-up data through
 * ZDatabase's ReadEnc and WriteEnc calls, using keys and defaults from GameDataKeyAndDefult.
 */
using UnityEngine;

public class GameDataManager : SingletonMonoBehaviour<GameDataManager>
{
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
	}

	public int LoadHaveCoin()
	{
		var haveCoin = ZDatabase.instance.ReadEncInt(GameDataKeyAndDefult.HAVE_COIN_KEY, GameDataKeyAndDefult.HAVE_COIN_DEFULT);
		// Coins are clamped to 0..COIN_MAX on load, add and save, so a stored value outside that
		// range is corrected when read.
		return Mathf.Clamp(haveCoin, 0, ValueData.COIN_MAX);
	}

	public void AddHaveCoin(int coin)
	{
		var haveCoin = LoadHaveCoin();
		// A negative amount subtracts but bottoms out at zero: holding 50 and adding -80 saves 0.
		haveCoin = Mathf.Clamp(haveCoin + coin, 0, ValueData.COIN_MAX);
		SaveHaveCoin(haveCoin);
	}

	public void SaveHaveCoin(int coin)
	{
		coin = Mathf.Clamp(coin, 0, ValueData.COIN_MAX);
		ZDatabase.instance.WriteEnc(GameDataKeyAndDefult.HAVE_COIN_KEY, coin);
	}

	public int LoadHighScore()
	{
		return ZDatabase.instance.ReadEncInt(GameDataKeyAndDefult.HIGH_SCORE_KEY, GameDataKeyAndDefult.HIGH_SCORE_DEFULT);
	}

	public void SaveHighScore(int highScore)
	{
		// Keeps the larger of the new and stored scores: with 120 stored, saving 90 writes 120
		// again.
		ZDatabase.instance.WriteEnc(GameDataKeyAndDefult.HIGH_SCORE_KEY, Mathf.Max(highScore, LoadHighScore()));
	}

	public int LoadPowerUpCount(TypeData.StatusType statusType)
	{
		return ZDatabase.instance.ReadEncInt(GameDataKeyAndDefult.GetPowerUpCountKey(statusType), GameDataKeyAndDefult.POWER_UP_COUNT_DEFULT);
	}

	public float LoadStatus(TypeData.StatusType statusType)
	{
		var statusDefault = GameDataKeyAndDefult.STATUS_DEFULT;
		if (statusType == TypeData.StatusType.Speed)
		{
			statusDefault = GameDataKeyAndDefult.SPEED_DEFULT;
		}
		return ZDatabase.instance.ReadEncFloat(GameDataKeyAndDefult.GetStatusKey(statusType), statusDefault);
	}

	public void SaveStatus(TypeData.StatusType statusType, int powerUpCount, float status)
	{
		// Count and value are kept under two separate keys.
		ZDatabase.instance.WriteEnc(GameDataKeyAndDefult.GetPowerUpCountKey(statusType), powerUpCount);
		ZDatabase.instance.WriteEnc(GameDataKeyAndDefult.GetStatusKey(statusType), status);
	}
}
