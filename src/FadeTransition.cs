/*
 * Fades the screen to black and back. FadeOut starts an alpha at 0, and Update raises it by
 * deltaTime / ValueData.SCENE_FADE_TIME each frame. Once it reaches 1, Update calls FadeOutEnd on
 * this GameObject's SceneManager component. The screen stays black until FadeIn lowers the alpha
 * to 0. OnGUI draws only while _isFading is set, which FadeOut sets and only FadeInEnd clears.
 */
using UnityEngine;

public class FadeTransition : MonoBehaviour
{
    enum Status
    {
        FadeOutWait,
        FadeOut,
        FadeInWait,
        FadeIn,
    }
    Status _status;
    Texture2D _blackTexture;
    float _fadeAlpha;
    bool _isFading = false;

    void CreateBlackTexture()
    {
        _blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        _blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
        _blackTexture.SetPixel(0, 0, Color.white);
        _blackTexture.Apply();
    }

    /// <summary>
    /// フェードイン
    /// </summary>
    public void FadeIn()
    {
        // This has no effect unless FadeOut ran first, because Update returns early while
        // _isFading is false.
        _status = Status.FadeIn;
    }

    /// <summary>
    /// フェードインが終了したとき
    /// </summary>
    void FadeInEnd()
    {
        _isFading = false;
        _status   = Status.FadeOutWait;
    }

    /// <summary>
    /// フェードアウト
    /// </summary>
    public void FadeOut()
    {
        _isFading  = true;
        _fadeAlpha = 0f;
        _status    = Status.FadeOut;
    }

    /// <summary>
    /// フェードアウトが終了したとき
    /// </summary>
    void FadeOutEnd()
    {
        _status = Status.FadeInWait;
        this.GetComponent<SceneManager>().FadeOutEnd();
    }

    void Update()
    {
        if (!_isFading) return;
        if (_status == Status.FadeOut && _fadeAlpha != 1f)
        {
            _fadeAlpha = _fadeAlpha + Time.deltaTime / ValueData.SCENE_FADE_TIME;
            if (_fadeAlpha >= 1f)
            {
                FadeOutEnd();
            }
        }
        else if (_status == Status.FadeIn && _fadeAlpha != 0f)
        {
            _fadeAlpha = _fadeAlpha - Time.deltaTime / ValueData.SCENE_FADE_TIME;
            if (_fadeAlpha <= 0f)
            {
                FadeInEnd();
            }
        }
    }

    void OnGUI()
    {
        if (!_isFading) return;

        if (_blackTexture == null) CreateBlackTexture();
        // GUI.color multiplies the texture, so the full-screen quad draws black at _fadeAlpha
        // opacity whatever pixels the texture holds.
        GUI.color = new Color(0f, 0f, 0f, _fadeAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _blackTexture);
    }
}
