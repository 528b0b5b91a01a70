using UnityEngine;

public class DevelopmentManager : SingletonMonoBehaviour<DevelopmentManager>
{
    //URL系
	private const string TWITTER_URL = "https://twitter.com/example_developer";
	private const string HOME_PAGE_URL = "http://developer-home.example/";
	private const string ALL_APP_URL_IOS = "http://AppStore.com/exampledeveloper";
	private const string ALL_APP_URL_ANDROID = "https://play.google.com/store/apps/developer?id=example.developer";
	private const string STORE_URL_FORMAT_IOS = "https://itunes.apple.com/jp/app/id";
	private const string STORE_URL_FORMAT_ANDROID = "https://play.google.com/store/apps/details?id=";
	
	//そのほか
    private const string MAIL_ADRESS = "contact@developer-home.example";
	private const string NEW_LINT_STRING = "\n";
	private const string CAUTION_STATEMENT = "---------以下の内容はそのままで---------" + NEW_LINT_STRING;
	private const string CAUTION_STATEMENT_ENGLISH = "------------------" + NEW_LINT_STRING;
	
    void Awake()
    {
        if (this != Instance)
        {
            Destroy(this);
            return;
        }
    }

    /// <summary>
    /// 全アプリのページを開く
    /// </summary>
	public void OpenAllApp()
	{
        string appUrl = HOME_PAGE_URL;

		#if UNITY_IPHONE
		appUrl=ALL_APP_URL_IOS;
		#elif UNITY_ANDROID
		appUrl=ALL_APP_URL_ANDROID;
		#endif
		
		Application.OpenURL(appUrl);
	}

	/// <summary>
	/// レビューページを開く
	/// </summary>
	public void OpenReviewPage()
	{
		string reviewUrl = TWITTER_URL;

		#if UNITY_IPHONE
		reviewUrl = STORE_URL_FORMAT_IOS + SettingManager.Instance.IOS_APP_ID;
		#elif UNITY_ANDROID
		reviewUrl = STORE_URL_FORMAT_ANDROID + "YOUR_ANDROID_PACKAGE_NAME";
		#endif
		
		Application.OpenURL(reviewUrl);
	}
	
	/// <summary>
	/// Twitterアカウントを開く
	/// </summary>
	public void OpenTwitterAccount()
	{
		Application.OpenURL(TWITTER_URL);
	}
	
    /// <summary>
    /// メールを送る
    /// </summary>
    public void OpenMailer()
    {
		string title = "30秒ヒーロー";
		string cautionStatement = CAUTION_STATEMENT;
		if(CommonUIManager.Instance.GetLanguageType() != TypeData.LanguageType.Japanese)
		{
			title = "30SecHero";
			cautionStatement = CAUTION_STATEMENT_ENGLISH;
		}
		
		string deviceName = SystemInfo.deviceName;
		string body = NEW_LINT_STRING + NEW_LINT_STRING + cautionStatement + NEW_LINT_STRING;
		body += "Device   : " + deviceName + NEW_LINT_STRING;
		body += "OS       : " + SystemInfo.operatingSystem + NEW_LINT_STRING;
		body += "Ver      : 1.0" + NEW_LINT_STRING;
		body += "Language : " + Application.systemLanguage.ToString() + NEW_LINT_STRING;

		body = System.Uri.EscapeDataString(body);
		title = System.Uri.EscapeDataString(title);

		Application.OpenURL("mailto:" + MAIL_ADRESS + "?subject=" + title + "&body=" + body);
    }
}
