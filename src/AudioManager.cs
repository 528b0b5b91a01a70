using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 音の管理の基底クラス
/// 【ディレクトリ内のAudioClipを読み込み、AudioSourceを用意する】
/// </summary>
public abstract class AudioManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
	/// <summary>
	/// AudioClipを読み込むResources内のディレクトリ
	/// </summary>
	protected string _audioDirectoryPath;

	/// <summary>
	/// 用意するAudioSourceの数
	/// </summary>
	protected int _audioSourceNum;

	/// <summary>
	/// デフォルトの音量
	/// </summary>
	protected float _volumeDefult;

	/// <summary>
	/// ループするかどうか
	/// </summary>
	protected bool _isLoop;

	/// <summary>
	/// AudioSourceのリスト
	/// </summary>
	protected List<AudioSource> _audioSourceList = new List<AudioSource>();

	/// <summary>
	/// 名前からAudioClipを引く辞書
	/// </summary>
	protected Dictionary<string, AudioClip> _audoClipDic = new Dictionary<string, AudioClip>();

	/// <summary>
	/// 次に再生する音の名前
	/// </summary>
	protected string _nextAudioName;

	/// <summary>
	/// ミュートかどうか
	/// </summary>
	protected bool _isMute;

	/// <summary>
	/// 初期化
	/// Subclasses set the fields above before calling this.
	/// </summary>
	protected virtual void Awake()
	{
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}

		// ディレクトリ内の全てのAudioClipを名前で登録
		foreach (Object asset in Resources.LoadAll(_audioDirectoryPath))
		{
			AudioClip clip = asset as AudioClip;
			if (clip == null) continue;
			_audoClipDic[clip.name] = clip;
		}

		// AudioSourceを用意
		for (int i = 0; i < _audioSourceNum; i++)
		{
			AudioSource audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.loop = _isLoop;
			audioSource.volume = _volumeDefult;
			_audioSourceList.Add(audioSource);
		}
	}

	/// <summary>
	/// 保存されたミュート設定を読み込む
	/// </summary>
	protected virtual void Start()
	{
		_isMute = SettingDataManager.Instance.LoadIsMute(IsBGM());
	}

	/// <summary>
	/// ミュート設定を変更して保存
	/// </summary>
	public virtual void SetIsMute(bool isMute)
	{
		_isMute = isMute;
		SettingDataManager.Instance.SaveIsMute(IsBGM(), isMute);
	}

	/// <summary>
	/// BGMならtrue、SEならfalse
	/// </summary>
	protected abstract bool IsBGM();
}
