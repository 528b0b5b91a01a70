/*
 * A persistent singleton that holds the game's panels and switches between them. Awake discards
 * duplicates and keeps the survivor across scene loads. It then maps each UIType to its panel and
 * closes every panel. ChangeUI later opens one panel, closes the others and records the current
 * type. The class also exposes the UI and prior-to-UI cameras and picks Japanese or English from
 * the system language.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonUIManager : SingletonMonoBehaviour<CommonUIManager>
{
    [SerializeField]
    private Window    _helpPanel;

    [SerializeField]
    private Window    _playingGamePanel;
    [SerializeField]
    private Window    _resultPanel;

    [SerializeField]
    private Window    _powerUpPanel;
    [SerializeField]
    private Window    _developPanel;
    [SerializeField]
    private Window    _settingPanel;

    [SerializeField]
    private Window _userNameInputPanel;

    public Dictionary<TypeData.UIType, Window> WindowDict => _windowDict;
    private Dictionary<TypeData.UIType, Window> _windowDict = new Dictionary<TypeData.UIType, Window>();

    private TypeData.UIType _currentUIType;
    public TypeData.UIType CurrentUIType => _currentUIType;


    [SerializeField]
    private Camera _priorToUICamera;
    public Camera PriorToUICamera => _priorToUICamera;

    [SerializeField]
    private Camera _uiCamera;
    public Camera UICamera => _uiCamera;

    void Awake()
    {
        // CommonUIが複数作成されるのを防ぐ
        if (GameObject.FindGameObjectsWithTag("CommonManager").Length > 1)
        {
            // More than one object tagged CommonManager means another manager exists. This one
            // destroys itself immediately and skips all setup.
            DestroyImmediate(this.gameObject);
            return;
        }
        gameObject.tag = "CommonUI";

        // A second guard through the singleton base: any instance other than Instance is removed
        // before it registers panels.
        if (this != Instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        // Kept across scene loads, so the panels and the current UI type survive scene changes.
        DontDestroyOnLoad(this.gameObject);
        this.gameObject.AddComponent<FallThroughCatcher>();

        _windowDict[TypeData.UIType.ShowHelp]      = _helpPanel;
        _windowDict[TypeData.UIType.Result]        = _resultPanel;
        _windowDict[TypeData.UIType.PlayingGame]   = _playingGamePanel;
        _windowDict[TypeData.UIType.PowerUp]       = _powerUpPanel;
        _windowDict[TypeData.UIType.Develop]       = _developPanel;
        _windowDict[TypeData.UIType.Setting]       = _settingPanel;
        _windowDict[TypeData.UIType.UserNameInput] = _userNameInputPanel;
        
        // UIを全て閉じる
        foreach (var window in _windowDict.Values)
        {
            window.SoonClose();
        }
    }
    
    public TypeData.LanguageType GetLanguageType()
    {
        // Any system language other than Japanese falls back to English.
        if (Application.systemLanguage.ToString() == "Japanese")
        {
            return TypeData.LanguageType.Japanese;
        }
        
        return TypeData.LanguageType.English;
    }

    public void ChangeUI(TypeData.UIType uiType)
    {
        foreach (KeyValuePair<TypeData.UIType, Window> pair in _windowDict)
        {
            // The requested panel is opened even if it is already open; the others are closed only
            // if open. A type with no panel closes every panel but is still stored as current.
            if (pair.Key == uiType)
            {
                pair.Value.Open();
            }
            else if (pair.Value.IsOpen)
            {
                pair.Value.Close();
            }
        }

        _currentUIType = uiType;
    }

}
