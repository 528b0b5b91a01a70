/*
 * Plays one background track at a time through the first audio source and changes tracks with a
 * fade-out driven by Update. PlayBGM either starts the clip at once, when nothing is playing or
 * the immediate rate is passed, or queues the name in _nextAudioName and starts a fade. Update
 * lowers the volume each frame and, when it reaches zero, stops playback and plays the queued
 * name. _lastBGMName holds the last valid request, so the track can be restarted after unmuting or
 * when a movie ad finishes. Starting a movie ad stops the music.
 */
using UnityEngine;

public class BGMManager : AudioManager<BGMManager>
{
	/// <summary>
	/// 即座に音を変更する場合のフェードSPEED
	/// </summary>
	public const float BGM_FADE_SPEED_RATE_IMMEDIATELY = 10.0f;
	
	/// <summary>
	/// 素早く音を変更する場合のフェードSPEED
	/// </summary>
	public const float BGM_FADE_SPEED_RATE_HIGH = 0.9f;
	
	/// <summary>
	/// ゆっくり音を変更する場合のフェードSPEED
	/// </summary>
	public const float BGM_FADE_SPEED_RATE_LOW = 0.3f;

    private string _lastBGMName;
    private bool _isFadeOut = false;
	private float _bgmFadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH;

    protected override void Awake()
    {
		// These settings are assigned before base.Awake() runs so they are in place during the
		// base initialization.
		_audioDirectoryPath = "Audio/BGM";
		_audioSourceNum = 1;
		_volumeDefult = 0.5f;
		
		_isLoop = true;
		
		base.Awake();
    }

    protected override void Start()
    {
		base.Start();
		
        MovieAdManager.Instance.OnStartPlaying += key =>
        {
            StopBGM();
        };

        MovieAdManager.Instance.OnFinishedPlaying += isSuccess =>
        {
			PlayBGM(_lastBGMName,BGM_FADE_SPEED_RATE_HIGH);
        };
    }
	
	private void Update()
	{
		if(!_isFadeOut)return;

		// Volume drops by rate per second: from the default 0.5 at rate 0.9 it takes about 0.56 s,
		// at 0.3 about 1.67 s, and at 10 about 0.05 s.
		_audioSourceList[0].volume -= Time.deltaTime * _bgmFadeSpeedRate;
		if(_audioSourceList[0].volume <= 0)
		{
			StopBGM();
			// Nothing is playing after StopBGM, so PlayBGM takes its immediate branch, which
			// resets the volume and clears the queued name.
			if(!string.IsNullOrEmpty(_nextAudioName))PlayBGM(_nextAudioName,BGM_FADE_SPEED_RATE_HIGH);
		}
	}

	/// <summary>
	/// 音楽のピッチを変更
	/// </summary>
    public void ChangePitch(float pitch)
    {
        _audioSourceList[0].pitch = pitch;
    }
	
	/// <summary>
	/// 音楽のループを変更
	/// </summary>
	public void ChangeLoop(bool isLoop)
	{
		_audioSourceList[0].loop = isLoop;
	}

	/// <summary>
	/// BGM再生
	/// </summary>
	public void PlayBGM(string bgmName,float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH)
	{
		if(string.IsNullOrEmpty(bgmName)){Debug.Log("BGM名空です。");return;}
        if(!_audoClipDic.ContainsKey(bgmName)){Debug.Log(bgmName + "という名前のBGMがありません");return;}
        // This is recorded before the mute check, so a request made while muted is still played on
        // unmute.
        _lastBGMName = bgmName;

        if(_isMute)return;
		
		// This is an exact float comparison, so only the IMMEDIATELY constant itself skips the
		// fade while a track is playing.
		if(!_audioSourceList[0].isPlaying || fadeSpeedRate == BGM_FADE_SPEED_RATE_IMMEDIATELY)
		{
			_isFadeOut = false;
	        _audioSourceList[0].volume = _volumeDefult;
	        _nextAudioName = string.Empty;
			_audioSourceList[0].clip = _audoClipDic[bgmName];
	        _audioSourceList[0].Play();
		}
		else if(_audioSourceList[0].clip.name != bgmName)
		{
			_nextAudioName = bgmName;
			// A second request during a fade replaces the queued name and the fade rate.
			FadeOutBGM(fadeSpeedRate);
		}
	}
	
	/// <summary>
	/// BGM停止
	/// </summary>
	public void StopBGM()
	{
		_audioSourceList[0].Stop();
		// Restoring the volume here keeps the next play from starting silent after a fade.
		_audioSourceList[0].volume = _volumeDefult;
		
		_isFadeOut = false;
	}
	
	/// <summary>
	/// BGMフェードアウト開始
	/// </summary>
	public void FadeOutBGM(float fadeSpeedRate = BGM_FADE_SPEED_RATE_LOW)
	{
		_bgmFadeSpeedRate = fadeSpeedRate;
		_isFadeOut = true;
	}

    public override void SetIsMute(bool isMute)
    {
        base.SetIsMute(isMute);
        
        if (isMute)
        {
            StopBGM();
        }
        else
        {
            // If no track was ever requested, PlayBGM only logs that the name is empty.
            PlayBGM(_lastBGMName, BGM_FADE_SPEED_RATE_HIGH);
        }
    }
    
    protected override bool IsBGM()
    {
        return true;
    }
}
