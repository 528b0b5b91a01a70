/*
 * On Start, sets its UILabel to the Japanese or English text according to the current language,
 * and leaves the label untouched if either text is empty.
 */
using UnityEngine;

public class LocalizationLabel : MonoBehaviour
{
    [SerializeField]
    private string _japaneseText;
    [SerializeField]
    private string _englishText;

    private void Start()
    {
        if (string.IsNullOrEmpty(_japaneseText))
        {
            Debug.Log(gameObject.name + "に日本語用テキストが登録されていません！");
            return;
        }

        if (string.IsNullOrEmpty(_englishText))
        {
            Debug.Log(gameObject.name + "に英語用テキストが登録されていません！");
            return;
        }

        // English is the fallback for any language other than Japanese.
        string displayText = _englishText;

        if(CommonUIManager.Instance.GetLanguageType() == TypeData.LanguageType.Japanese)
        {
            displayText = _japaneseText;
        }

        // A UILabel on the same GameObject is required.
        GetComponent<UILabel>().text = displayText;
    }
}
