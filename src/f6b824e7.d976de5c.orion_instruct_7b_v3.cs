using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class FixShaderQueue : MonoBehaviour {
	public int AddQueue = 1;

	void Start() {
		if (GetComponent<Renderer>() != null) {
			// sharedMaterial is the asset itself, so every object using it shifts, once per
			// instance running this Start.
			GetComponent<Renderer>().sharedMaterial.renderQueue += AddQueue;
		} else {
			Invoke("SetProjectorQueue", 0.1f);
		}
	}

	void SetProjectorQueue() {
		GetComponent<Projector>().material.renderQueue += AddQueue;
	}

	void Update() {
	}
}

public class OnStartSendCollision : MonoBehaviour {
	private EffectSettings effectSettings;
	private bool isInitialized;
	
	private void GetEffectSettingsComponent(Transform tr)
	{
		// GetComponentInChildren on a parent also searches siblings. The search stops at the root,
		// leaving effectSettings null if none is found.
		Transform parentTr = tr.parent;
		if (parentTr != null){
			effectSettings = parentTr.GetComponentInChildren<EffectSettings>();
			if (effectSettings == null){
				GetEffectSettingsComponent(parentTr);
			}
		}
	}

	void Start(){
		GetEffectSettingsComponent(transform);
		effectSettings.OnCollisionHandler(new CollisionInfo());
		isInitialized = true;
	}

	void OnEnable(){
		// OnEnable runs before Start on first activation. The flag keeps the first collision from
		// firing twice, and from firing before the lookup.
		if (isInitialized){
			effectSettings.OnCollisionHandler(new CollisionInfo());
		}
	}
}

public class RandomRotateOnStart : MonoBehaviour {

	public Vector3 NormalizedRotateVector = new Vector3(0, 1, 0);
	private Transform t;
	private bool isInitialized;

	void Start () {
		t = transform; 
		// The int Range gives whole degrees 0..359. Rotate is relative, so each re-enable adds to
		// the previous turn.
		t.Rotate(NormalizedRotateVector * Random.Range (0, 360));
		isInitialized = true;
	}

	void OnEnable () {
		if (isInitialized) {
			t.Rotate(NormalizedRotateVector * Random.Range (0, 360));
		}
	}
}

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
		if(this != SingletonMonoBehaviour<MovieAdManager>.Instance){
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
		bool result = _movieRewardUtility.isPreparedMovieReward();
		// Checking when no ad is ready also requests a new one.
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
			// Each failure or finish requests the next ad, so another one is loading for the next
			// play.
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

/// <summary>
/// Movie広告テストクラス.
/// </summary>
public class MovieAdTest : MonoBehaviour
{
	private GUIStyle style;

	private List<string> _textList = new List<string>();

	private void Start()
	{
		MovieAdManager.Instance.OnStartPreload += OnStartPreload;
		MovieAdManager.Instance.OnPrepareSuccess += OnPrepareSuccess;
		MovieAdManager.Instance.OnFailurePreload += OnFailurePreload;
		MovieAdManager.Instance.OnStartPlaying += OnStartPlaying;
		MovieAdManager.Instance.OnFinishedPlaying += OnFinishedPlaying;
	}

	private void OnStartPreload()
	{
		_textList.Add("ロード開始");
	}

	private void OnPrepareSuccess()
	{
		_textList.Add("ロード成功");
	}

	private void OnFailurePreload()
	{
		_textList.Add("ロード失敗");
	}

	private void OnStartPlaying(string adnetworkKey)
	{
		_textList.Add("再生開始 : " + adnetworkKey);
	}
	
	private void OnFinishedPlaying(bool isSuccess)
	{
		_textList.Add("再生終了 : " + isSuccess);
	}

	private void OnGUI()
	{
		for (int i = 0; i < _textList.Count; i++)
		{
			GUI.Label(new Rect(10, 10 + i * 20, 400, 20), _textList[i]);
		}
	}
}

public static class CommonCalculator {
	
	/// <summary>
	/// パーセントリストから該当番号を導く
	/// </summary>
	/// <returns>該当番号（要素数と同じ場合は該当なし）</returns>
	/// <param name="perList">パーセントリスト</param>
	public static int DetermineFromPercentList(List<int> perList){
		var floatList = new List<float>();
		foreach(var a in perList){
			floatList.Add((float)a);
		}
		return DetermineFromPercentList(floatList);
	}
	
	/// <summary>
	/// パーセントリストから該当番号を導く
	/// </summary>
	/// <returns>該当番号（要素数と同じ場合は該当なし）</returns>
	/// <param name="perList">パーセントリスト</param>
	public static int DetermineFromPercentList(List<float> perList){
		float total = 0f;
		foreach(float per in perList){
			total += per;
		}
		// Picks a weighted index. For example, with [30, 70] and rand 45, 45 - 30 = 15 is not
		// below 0, then 15 - 70 < 0, so the result is 1. If no weight takes rand below 0 (an empty
		// list, or rand equal to total), the result is Count.
		float rand = Random.Range (0f, total);
		int i = 0;
		for (; i < perList.Count; i++) {
			rand -= perList[i];
			if (rand < 0){
				break;
			}
		}
		return i;
	}
	
	/// <summary>
	/// パーセント確立判定
	/// </summary>
	/// <returns>trueで該当、falseで外れ</returns>
	/// <param name="percent">パーセント</param>
	public static bool DetectFromPercent(int percent){
		return DetectFromPercent((float)percent);
	}
	
	/// <summary>
	/// パーセント確立判定
	/// </summary>
	/// <returns>trueで該当、falseで外れ</returns>
	/// <param name="percent">パーセント</param>
	public static bool DetectFromPercent(float percent){
		// Scales by the number of decimal digits so fractions keep their precision. For 12.5:
		// base100 = 10, compbase = 1000, perbase = 125, and the int Range gives 0..999, so the
		// chance is 12.5%. For 30, compbase is 100 and the chance is 30%.
		int decimalNum = 0;
		if(percent.ToString(CultureInfo.InvariantCulture).IndexOf(".") > 0){
			decimalNum = percent.ToString(CultureInfo.InvariantCulture).Split (".")[1].Length;
		}
		int base100 = (int)Mathf.Pow(10f, (float)decimalNum);
		int compbase = 100 * base100;
		int perbase = (int)(base100 * percent);
		return perbase > Random.Range(0, compbase);
	}
	
	/// <summary>
	/// 2点地点の角度を取得
	/// </summary>
	/// <returns>角度</returns>
	/// <param name="p1">開始地点</param>
	/// <param name="p2">終了地点</param>
	public static float GetAim(Vector2 p1, Vector2 p2){
		//first get the direction vector by subtracting one postion from
		//the other.
		float dirx = p2.x - p1.x;
		float diry = p2.y - p1.y;
		
		//Now get the angle in randians using Atan2. This
		// returns the inverse tan of diry/dirx with a result
		// between +PI and -PI
		float angle = Mathf.Atan2(diry,dirx);
		
		// Degrees in -180..180 from the +x axis. (0,0) to (0,1) gives 90.
		return angle*Mathf.Rad2Deg;
	}
	
	/// <summary>
	/// 2点地点の3次元方向を取得、正規化ベクトル
	/// </summary>
	/// <returns>指定方向ベクトル</returns>
	/// <param name="start">開始地点</param>
	/// <param name="goal">終了地点</param>
	public static Vector3 GetDirection(Vector3 start, Vector3 goal){
		var difference = goal - start;
		var magnitude = difference.magnitude;
		var direction = difference / magnitude;
		return direction;
	}
	
	/// <summary>
	/// 色の簡易的な距離を取得
	/// </summary>
	/// <returns>色の簡易的な距離</returns>
	/// <param name="color1">色1</param>
	/// <param name="color2">色2</param>
	public static float GetColorDistance(Color color1, Color color2){
		// Alpha is ignored. For colours in 0..1 the result is in 0..3.
		float distance = 0f;
		distance += Mathf.Abs(color1.r - color2.r);
		distance += Mathf.Abs(color1.g - color2.g);
		distance += Mathf.Abs(color1.b - color2.b);
		return distance;
	}
}

[ExecuteInEditMode]
public class MeshCombiner : MonoBehaviour {

}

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
		// With scene activation held back, Unity stops progress at 0.9 until activation is
		// allowed, so the loop ends at 0.9 rather than waiting for isDone.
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
		// Loading starts only after START_LOAD_LIMIT seconds. The frame that starts it skips the
		// fade, and fading takes 0.5 + 1.8 + 0.5 = 2.8 s after that.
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
		// Clamping to maxTime makes progress reach exactly 1, which the equality checks in each
		// state depend on. Each state resets _animationTime before moving on.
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
		// The scene switches only once the black sprite is fully opaque, so the change happens
		// behind the fade; the check keeps the flag from being set again on later frames.
		if(progress == 1 && !_async.allowSceneActivation){
			_async.allowSceneActivation = true;
		}
	}
}
