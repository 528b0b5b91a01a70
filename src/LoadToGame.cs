/*
 * Shows a loading screen. After a five second delay it starts loading the scene "Game" in the
 * background with activation held back. It then fades the back sprite to white and the logo in,
 * waits, and fades a black sprite in, and only then lets the loaded scene activate. Update counts
 * the delay down first, starts the load coroutine once, and on later frames steps the current
 * animation state once per frame, so loading and animation run side by side.
 */
using UnityEngine;
using System.Collections;

public class LoadToGame : MonoBehaviour
{
	#region field
	private const float START_LOAD_LIMIT = 5.0f;

	public const float FADE_IN_TIME = 0.5f;
	private const float WAIT_TIME = 1.8f;
	public const float FADE_OUT_TIME = 0.5f;
	private State _currentState;
	private AsyncOperation _async;

	[SerializeField] private UISprite _back;
	[SerializeField] private UISprite _blackSprite;
	[SerializeField] private UISprite _logo;
	private Color _backInitialColor;

	[SerializeField] private UILabel _progressLabel;

	private float _animationTime;
	private bool isStartedLoad = false;

	private float _startLoadLimit = START_LOAD_LIMIT;

	private enum State
	{
		FadeIn,
		Wait,
		FadeOut,
	}
	#endregion

	private void Awake()
	{
		Debug.Log(_back.gameObject.name);
		_backInitialColor = _back.color;
		_logo.alpha = 0;
		_blackSprite.alpha = 0;
		_progressLabel.gameObject.SetActive(false);
	}

	private IEnumerator LoadNextLevel(){
		_async = Application.LoadLevelAsync("Game");
		// Held false so the scene cannot switch before the fade-out finishes; PlayFadeOut releases
		// it.
		_async.allowSceneActivation = false;
		do {
			Debug.Log(string.Format("progress: {0}"+"isDone: {1}", _async.progress, _async.isDone));
			_progressLabel.text = _async.progress.ToString();
			yield return new WaitForEndOfFrame();
		} while( _async.progress < 0.9f );
		_progressLabel.text = _async.progress.ToString();
		Debug.Log("loadEnd");
	}

	private void Update()
	{
		if (_startLoadLimit > 0) {
			_startLoadLimit -= Time.deltaTime;
			return;
		}
		if (isStartedLoad){
			if (_currentState == State.FadeIn) {
				PlayFadeIn();
			}else if(_currentState == State.Wait) {
				PlayWait();
			}else if(_currentState == State.FadeOut) {
				PlayFadeOut();
			}
		}else{
			isStartedLoad = true;
			Debug.Log("loadStart");
			StartCoroutine(LoadNextLevel());
		}
	}

	/// <summary>
	/// 画像のアニメーションパーセント取得
	/// </summary>
	/// <returns>The progress.</returns>
	/// <param name="maxTime">Max time.</param>
	private float GetProgress(float maxTime)
	{
		// Clamped so the ratio reaches exactly 1, which the progress == 1 checks rely on; e.g.
		// 0.45 + 0.1 with maxTime 0.5 gives 0.5 / 0.5 = 1.
		_animationTime = Mathf.Min(_animationTime + Time.deltaTime, maxTime);
		return _animationTime / maxTime;
	}

	/// <summary>
	/// ふぇーどいん
	/// </summary>
	private void PlayFadeIn()
	{
		float progress = GetProgress(FADE_IN_TIME);
		_back.color = Color.white * progress + _backInitialColor * (1 - progress);
		_logo.alpha = progress;
		if (progress == 1) {
			_animationTime = 0;
			_currentState = State.Wait;
		}
	}

	/// <summary>
	/// 待機
	/// </summary>
	private void PlayWait()
	{
		float progress = GetProgress(WAIT_TIME);
		if (progress == 1) {
			_animationTime = 0;
			_currentState = State.FadeOut;
		}
	}

	/// <summary>
	/// ふぇーどあうと
	/// </summary>
	private void PlayFadeOut()
	{
		float progress = GetProgress(FADE_OUT_TIME);
		_blackSprite.alpha = progress;
		if(progress == 1 && !_async.allowSceneActivation){
			_async.allowSceneActivation = true;
		}
	}
}
