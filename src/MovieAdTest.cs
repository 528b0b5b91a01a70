/*
 * Test screen that subscribes to all five MovieAdManager events at start and prints one line of
 * text for each event it receives.
 */
using UnityEngine;
using System.Collections.Generic;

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
			// Lines stack 20 pixels apart from y = 10, so the third entry is drawn at y = 50; the
			// list only grows, and old lines are never cleared.
			GUI.Label(new Rect(10, 10 + i * 20, 400, 20), _textList[i]);
		}
	}
}
