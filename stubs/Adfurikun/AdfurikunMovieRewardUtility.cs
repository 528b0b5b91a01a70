// Stands in for the Adfurikun movie reward ad SDK's AdfurikunMovieRewardUtility.
// A plain stand-in: no network and no movie; an ad is "loaded" at once and "plays" for a few
// seconds of game time, and every step is reported to the source object as the SDK reports it.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		PREPARE_START,
		PREPARE_SUCCESS,
		PREPARE_FAILURE,
		PLAYING,
		FINISHED_SUCCESS,
		FINISHED_FAILURE
	}

	/// <summary>How long a movie plays, in seconds of game time.</summary>
	public const float PLAY_SECONDS = 3.0f;
	public const string ZONE_ID = "stand-in-zone";
	public const string AD_NETWORK = "stand-in-network";

	private GameObject _srcObject;
	private bool _isPrepared;

	public void setMovieRewardSrcObject(GameObject srcObject)
	{
		_srcObject = srcObject;
	}

	public void reloadMovieReward()
	{
		Report(ADF_MovieStatus.PREPARE_START);
		_isPrepared = true;
		Report(ADF_MovieStatus.PREPARE_SUCCESS);
	}

	public bool isPreparedMovieReward()
	{
		return _isPrepared;
	}

	public void playMovieReward()
	{
		if (!_isPrepared)
		{
			Report(ADF_MovieStatus.FINISHED_FAILURE);
			return;
		}
		_isPrepared = false;
		Report(ADF_MovieStatus.PLAYING);
		StartCoroutine(FinishPlaying());
	}

	private IEnumerator FinishPlaying()
	{
		yield return new WaitForSeconds(PLAY_SECONDS);
		Report(ADF_MovieStatus.FINISHED_SUCCESS);
	}

	private void Report(ADF_MovieStatus status)
	{
		if (_srcObject == null) return;
		_srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status, ZONE_ID, AD_NETWORK });
	}
}
