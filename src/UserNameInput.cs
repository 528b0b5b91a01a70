/*
 * Shows the saved user name in an input field and label, and writes edited names back through
 * SettingDataManager on submit. "NoName" is substituted whenever the name is empty.
 */
using UnityEngine;

/// <summary>
/// UserName
/// 【UserNameの入力と再生】
/// </summary>
public class UserNameInput : MonoBehaviour
{
    [SerializeField] private UIInput _input;

    [SerializeField] private UILabel _label;

	private string _userName;

	void Start ()
	{
		// ユーザー名の取得
		_userName = SettingDataManager.Instance.LoadUserName ();

		// ユーザー名の文字列を設定
		_input.value = _userName;
		_label.text = _userName;

		// UIInputコンポーネントにコールバック追加
		EventDelegate.Add(_input.onChange, OnChange);
		EventDelegate.Add(_input.onSubmit, OnSubmit);
	}

	/// <summary>
	/// 再読み込みのUI変更メソッド
	/// 
	/// 呼び出し元：
	/// ResultUIManager.ShowRanking
	/// </summary>
	public void UpdateUI ()
	{
		// ユーザー名の取得
        _userName = SettingDataManager.Instance.LoadUserName();
		// An empty saved name is replaced and stored as "NoName". While the name is "NoName",
		// SaveIsSettingUserName is called on every refresh.
		if (string.IsNullOrEmpty(_userName)) {
			_userName = "NoName";
			SettingDataManager.Instance.ChangeUserName(_userName);
		}

		// ユーザー名未設定情報の保存
		if (_userName == "NoName") {
			SettingDataManager.Instance.SaveIsSettingUserName ();
		}
		
		// ユーザー名の文字列を設定
		_input.value = _userName;
		_label.text = _userName;
	}

	/// <summary>
	/// 入力欄が変更された時
	/// </summary>
	public void OnChange ()
	{
	}

	/// <summary>
	/// 入力中にEnterキーが押された時か、フォーカスが外れた時か、いったん値が確定した時
	/// </summary>
	public void OnSubmit ()
	{
		// ユーザー名の取得
		string input = _input.value;
		
		// 前後で変化がなければ、入力処理をしない
		if (_userName == input) {
			// Compares with the last known name, so resubmitting the same text, or losing focus
			// without edits, saves nothing.
			return;
		}
		
		// ユーザー名が未入力なら変更
		if (string.IsNullOrEmpty (input)) {
			// Clearing the field resets it to "NoName", which is then shown and saved.
			input = "NoName";
		}
		
		_userName = input;
		
		// ユーザー名の文字列を設定
		_input.value = _userName;
		_label.text = _userName;

		// ユーザー名の入力情報を保存
		SettingDataManager.Instance.ChangeUserName (_userName);
	}
}
