/*
 * Plays short non-looping sound effects over a pool of 30 audio sources. PlaySE checks the name
 * and plays it at once or after a delay through a coroutine. PlayDelaySE takes the first idle
 * source, or, when all are busy, reuses the first source whose clip is named SE_GetCoin; if there
 * is none, the sound is dropped. Mute is checked when the sound actually starts, so a delayed
 * effect still obeys a mute set during the wait.
 */
using UnityEngine;

public class SEManager : AudioManager<SEManager>
{
    protected override void Awake()
    {
		_audioDirectoryPath = "Audio/SE";
		_audioSourceNum = 30;
		_volumeDefult = 1.0f;

        _isLoop = false;
		
		base.Awake();
    }
	
	/// <summary>
	/// SEを再生
	/// </summary>
	public void PlaySE(string seName, float delay = 0.0f,float pitch = 1.0f)
	{
		if(string.IsNullOrEmpty(seName)){Debug.Log("SE名空です。");return;}
        if (!_audoClipDic.ContainsKey(seName)) { Debug.Log(seName + "という名前のSEがありません"); return; }

		// Exact comparison: only a delay of exactly zero plays in the same frame; any other value,
		// negative included, goes through the coroutine.
		if (delay == 0)
		{
			PlayDelaySE(seName, pitch);
		}
		else
		{
            StartCoroutine(this.DelayMethod(delay, PlayDelaySE, seName,pitch));
		}
	}

    private void PlayDelaySE(string seName, float pitch)
	{
        if (_isMute)return;
		
		foreach(AudioSource audioSource in _audioSourceList)
		{
			// A source counts as free once its clip has finished, because SE sources do not loop.
			if(audioSource.isPlaying)continue;
			Play(audioSource,pitch,seName);
			
			return;
		}

        foreach (AudioSource audioSource in _audioSourceList)
        {
            if (audioSource.clip.name == "SE_GetCoin")
            {
                Play(audioSource, pitch, seName);

                break;
            }
        }
	}

    private void Play(AudioSource seSource, float pitch, string seName)
    {
        seSource.pitch = pitch;
        seSource.clip = _audoClipDic[seName];
        seSource.Play();
    }

    /// <summary>
    /// SE停止
    /// </summary>
    public void StopSE(string seName)
    {
        foreach (AudioSource audioSource in _audioSourceList)
        {
            // Sources that have never played have no clip and are skipped.
            if (!audioSource.clip) continue;

            if (audioSource.clip.name == seName)
            {
                Debug.Log("stop");

                audioSource.Stop();
            }
        }
    }

    protected override bool IsBGM()
    {
        return false;
    }
}
