/*
 * Wraps the Adfurikun movie reward utility as a scene singleton. Awake registers this object with
 * the utility and starts preparing an ad; CanPlay and Play check for an ad and show it.
 * MovieRewardCallback turns status reports into the public events. After a failed preparation or
 * any finished playback the utility is told to reload, so another ad starts preparing.
 */
using UnityEngine;

/// <summary>
/// Movie広告を管理するクラス.
/// </summary>
public class MovieAdManager : SingletonMonoBehaviour<MovieAdManager>
{
	[SerializeField] private AdfurikunMovieRewardUtility _movieRewardUtility;

	#region 広告準備
	/// <summary>
	/// 準備が始まった時に発火するイベント.
	/// </summary>
	public event System.Action OnStartPreload = () =>
	{
	};
	
	/// <summary>
	/// 準備ができた時に発火するイベント.
	/// </summary>
	public event System.Action OnPrepareSuccess = () =>
	{
	};
	
	/// <summary>
	/// 準備ができなかった時に発火するイベント.
	/// </summary>
	public event System.Action OnFailurePreload = () =>
	{
	};
	#endregion

	#region 広告再生
	/// <summary>
	/// 再生が終わったときに発火するイベント.
	/// </summary>
	public event System.Action<bool> OnFinishedPlaying = (bool a) =>
	{
	};

	/// <summary>
	/// 再生が始まった時に発火するイベント.
	/// </summary>
	public event System.Action<string> OnStartPlaying = (string a) =>
	{
	};
	#endregion

	private void Awake()
	{
		if(this != Instance){
			Destroy(gameObject);
			return;
		}
		_movieRewardUtility.setMovieRewardSrcObject(gameObject);
		_movieRewardUtility.reloadMovieReward();
	}

	/// <summary>
	/// 再生できるかどうか.
	/// </summary>
	/// <returns><c>true</c>, if play was caned, <c>false</c> otherwise.</returns>
	public bool CanPlay()
	{
		// Besides answering, a result of not prepared starts a new preparation.
		bool result = _movieRewardUtility.isPreparedMovieReward();
		if(result == false){
			_movieRewardUtility.reloadMovieReward();
		}
		return result;
	}

	/// <summary>
	/// 再生
	/// </summary>
	public void Play()
	{
		_movieRewardUtility.playMovieReward();
	}

	private void MovieRewardCallback(System.Collections.ArrayList arr)
	{
		// The report is an ArrayList of a status number, a zone id and a value string.
		// TypeData.NoToType turns the status into ADF_MovieStatus by index, and statuses without a
		// case are ignored.
		int status = int.Parse(arr[0].ToString());
		string zoneId = arr[1].ToString();
		string value = arr[2].ToString();
		switch (TypeData.NoToType<AdfurikunMovieRewardUtility.ADF_MovieStatus>(status)) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_START:
			OnStartPreload();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
			OnPrepareSuccess();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_FAILURE:
			_movieRewardUtility.reloadMovieReward();
			OnFailurePreload();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAYING:
			OnStartPlaying(value);
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED_SUCCESS:
			_movieRewardUtility.reloadMovieReward();
			OnFinishedPlaying(true);
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED_FAILURE:
			_movieRewardUtility.reloadMovieReward();
			OnFinishedPlaying(false);
			break;
		}
	}
}
