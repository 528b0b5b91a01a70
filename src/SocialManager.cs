/*
 * Shares a message through SocialConnector, optionally with a fresh screenshot attached. Awake
 * chooses a Japanese or English hashtag format once, based on the language at startup. Share
 * formats the message, sets _isPushed to block repeated taps, optionally deletes the old
 * screenshot and captures a new one, then waits IMAGE_SAVE_TIME seconds of real time before
 * SocialMenuOpen opens the share sheet and clears the flag. The wait ignores Time.timeScale, so
 * sharing still works while the game is paused.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class SocialManager : SingletonMonoBehaviour<SocialManager>
{
    /// <summary>
    /// スクリーンショットの保存名
    /// </summary>
    private const string SCREENSHOT_IMAGE_NAME = "image.png";

    /// <summary>
    /// 画像撮った後、シェアメニューが開くまで待たせる時間(秒)
    /// </summary>
    public const float IMAGE_SAVE_TIME = 1;

    /// <summary>
    /// シェアするメッセージのFormat
    /// </summary>
    private string _messageFormat;

    /// <summary>
    /// シェアするメッセージ
    /// </summary>
    private string _message;

    /// <summary>
    /// 連打していないか
    /// </summary>
    private bool _isPushed;

    void Awake()
    {
        if (this != Instance)
        {
            Destroy(this);
            return;
        }
        
        // This is read only here, so a later language change does not affect the hashtag.
        if(CommonUIManager.Instance.GetLanguageType() == TypeData.LanguageType.Japanese)
        {
            _messageFormat =
                "#30秒ヒーロー\n" +
                "{0}";
        }
        else
        {
            _messageFormat =
                "#30SecHero\n" +
                "{0}";
        }
    }

    /// <summary>
    /// シェアする
    /// </summary>
    public virtual void Share(string shareMessage, bool takeScreenshot = true)
    {
        if (_isPushed) return;
        _isPushed = true;

        // For example, an input of "Score 120" in English becomes "#30SecHero" and "Score 120" on
        // the next line.
        _message = string.Format(_messageFormat, shareMessage);


        //スクリーンショットを撮影
        if (takeScreenshot)
        {
            CaptureScreenshot();
            // Both branches wait the same time; the coroutine is started by its string name.
            StartCoroutine("ShowMenuOpenDelay");
        }
        else
        {
            StartCoroutine("ShowMenuOpenDelay");
        }
	}

    /// <summary>
    /// シェアメニューを開くのを待ちながら処理
    /// </summary>
    IEnumerator ShowMenuOpenDelay()
    {
        yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(IMAGE_SAVE_TIME));

        //シェア画面を開く
        SocialMenuOpen();
    }

    /// <summary>
    /// SCのキャプチャを撮る
    /// </summary>
    public void CaptureScreenshot()
    {
        //前回のスクショを消す
        File.Delete(Application.persistentDataPath + "/" + SCREENSHOT_IMAGE_NAME);

        //スクリーンショット
        Application.CaptureScreenshot(SCREENSHOT_IMAGE_NAME);
    }

    /// <summary>
    /// ソーシャルメニューを開く
    /// </summary>
    void SocialMenuOpen()
    {
        Debug.Log(_message);

        string imagePath = Application.persistentDataPath + "/" + SCREENSHOT_IMAGE_NAME;
        SocialConnector.Share(_message, "http://app-link.example/", imagePath);
        

        // The flag is cleared only here, so a new share is accepted only after the previous menu
        // has opened.
        _isPushed = false;
    }

    /// <summary>
    /// タイムスケールを無視して指定秒数待つ
    /// </summary>
    public static IEnumerator WaitForSecondsIgnoreTimeScale(float time)
    {
        // realtimeSinceStartup does not scale with Time.timeScale, so a 1 s wait still lasts 1 s
        // at timeScale 0.
        float targetTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < targetTime)
        {
            // The time is checked once per frame, so the wait can run up to one frame past the
            // target.
            yield return new WaitForEndOfFrame();
        }
    }
}
