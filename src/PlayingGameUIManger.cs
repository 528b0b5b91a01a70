/*
 * Holds the in-game time and coin labels for other code to reach and sets the coin label to
 * grouped digits, for example 1234 shown as 1,234.
 */
using UnityEngine;

public class PlayingGameUIManger : SingletonMonoBehaviour<PlayingGameUIManger>
{
	// UIクラス
	[SerializeField]
	private TimeLabel _timeLabel;

	[SerializeField]
	private CountUpLabel _coinLabel;

	[SerializeField]
	private GameObject _hpBarPanel;


	public TimeLabel TimeLabel
	{
		get { return _timeLabel; }
	}

	public CountUpLabel CoinLabel
	{
		get { return _coinLabel; }
	}

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		_coinLabel.Init("{0:#,#}");
	}
}
