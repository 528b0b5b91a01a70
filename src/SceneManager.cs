/*
 * Keeps a single persistent instance that moves between scenes with a fade. MoveSceneFade stores
 * the target and the current scene name, sets _isFading and starts the FadeTransition fade-out.
 * FadeOutEnd loads the stored scene, then after FADE_DELAY_TIME seconds FadeInStart clears the
 * flag and starts the fade-in, so new requests are ignored for the whole transition. It also
 * converts between scene numbers and names using the SceneData asset loaded from Resources.
 */
using UnityEngine;

public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    /// <summary>
    /// フェードが終わるまで処理しないディレイ(秒)
    /// </summary>
    private const float FADE_DELAY_TIME = 0.2f;
    
    private bool _isFading = false;
	public bool IsFading
	{
		get {return _isFading;}
	}
	
	//シーンのデータを持つクラス
	private SceneData _sceneData;
	
	//遷移後のシーン名
	private string _afterSceneName;
	
	//遷移前のシーン名
	private string _beforeSceneName;
	public string BeforeSceneName
	{
		get { return _beforeSceneName; }
	}
	
	void Awake()
    {
        if (this != Instance)
        {
            // Destroy(this) removes only this component; the duplicate GameObject stays.
            Destroy(this);
            return;
        }

        // Surviving the load is needed so the FadeInStart call scheduled by Invoke still runs
        // after the scene changes.
        DontDestroyOnLoad(gameObject);
		
		// If the asset is missing or not a SceneData, this is null and the lookups below throw
		// NullReferenceException.
		_sceneData = Resources.Load("SceneData") as SceneData;
	}

    /// <summary>
    /// シーンを遷移
    /// </summary>
    public void MoveSceneFade(string setSceneName)
    {
        //遷移中は受け付けない
        if (_isFading) return;

        _isFading = true;
		
		_afterSceneName = setSceneName;

        _beforeSceneName = Application.loadedLevelName;

        GetComponent<FadeTransition>().FadeOut();
    }
	
	/// <summary>
	/// フェードが終わったらシーン遷移
	/// </summary>
	public void FadeOutEnd()
	{
		// Ignores calls when no transition was requested through MoveSceneFade.
		if(!_isFading) return;
		
		//シーン遷移
        Application.LoadLevel(_afterSceneName);
        
        // Invoke finds the method by its string name, so renaming FadeInStart stops the fade-in
        // from running.
        Invoke("FadeInStart", FADE_DELAY_TIME);
	}
    
    /// <summary>
    /// フェードイン開始
    /// </summary>
    private void FadeInStart()
    {
        _isFading = false;
        GetComponent<FadeTransition>().FadeIn();
    }

	/// <summary>
	/// シーンの総数を取得
	/// </summary>
	public int GetSceneNum()
	{
		return _sceneData.list.Count;
	}

	/// <summary>
	/// シーンNoをシーン名に変換
	/// </summary>
	public string SceneNoToSceneName(int SceneNo)
	{
	    // An unknown number returns an empty string; with duplicate numbers the first entry wins.
	    string sceneName = string.Empty;
	    
	    //該当するシーン
	    for (int j = 0; j < _sceneData.list.Count; j++)
	    {
            if (_sceneData.list[j].No == SceneNo)
	        {
	            sceneName = _sceneData.list[j].Name;
	            break;
	        }
	    }

	    return sceneName;
	}
	
	/// <summary>
	/// シーン名をシーンNoに変換
	/// </summary>
	public int SceneNameToSceneNo(string SceneName)
	{
	    // An unknown name returns 0, which cannot be told apart from a scene whose No is 0.
	    int sceneNo = 0;
	    
	    //該当するシーン
	    for (int j = 0; j < _sceneData.list.Count; j++)
	    {
            if (_sceneData.list[j].Name == SceneName)
	        {
	            sceneNo = _sceneData.list[j].No;
	            break;
            }
	    }

	    return sceneNo;
	}
}
