/*
 * Draws a full-screen black texture in OnGUI, with an alpha that one shared instance moves up
 * (FadeIn, toward black) or down (FadeOut, toward clear). The static methods create the Fader
 * object on first use and reuse it after that. Each call resets alpha to its start value, so the
 * fade restarts. The speed is a static value shared by every call.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour
{
    private static float _fadeSpeed = 1.5f;
    private bool _fadeIn;
    private bool _fadeOut;
    private float _alpha = 1.0f;
    private Texture2D _texture;
    private static ScreenFade _instance;

    void Awake()
    {
        _texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        _texture.SetPixel(0, 0, Color.black);
        _texture.Apply();
    }

    /// <summary>
    /// OnGUI runs once per GUI event, which can happen several times a frame, and each run steps
    /// alpha again.
    /// </summary>
    void OnGUI()
    {
        if (_fadeIn)
        {
            FadeToBlack();
        }

        if (_fadeOut)
        {
            FadeToClear();
        }

        if (_alpha > 0)
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, _alpha);
            GUI.depth = -1000;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _texture, ScaleMode.StretchToFill);
        }
    }

    void FadeToClear()
    {
        // For example, at speed 1.5 and 0.02 s per step alpha falls by 0.03, so starting from 1 it
        // passes the 0.01 cutoff after about 33 steps.
        _alpha -= _fadeSpeed * Time.deltaTime;
        _alpha = Mathf.Clamp01(_alpha);
        if (_alpha <= 0.01f)
        {
            _alpha = 0f;
            _fadeOut = false;
        }
    }

    void FadeToBlack()
    {
        _alpha += _fadeSpeed * Time.deltaTime;
        _alpha = Mathf.Clamp01(_alpha);
        if (_alpha >= 0.99f)
        {
            _alpha = 1f;
            _fadeIn = false;
        }
    }

    public static void FadeIn(float speed = 1.5f)
    {
        _fadeSpeed = speed;
        CreateGameObject(true, false);
    }

    public static void FadeOut(float speed = 1.5f)
    {
        _fadeSpeed = speed;
        CreateGameObject(false, true);
    }

    private static void CreateGameObject(bool fadeIn, bool fadeOut)
    {
        if (_instance == null)
        {
            var obj = new GameObject("Fader");
            var script = obj.AddComponent<ScreenFade>();
            script._fadeIn = fadeIn;
            script._fadeOut = fadeOut;
            // FadeIn starts fully clear (0) and FadeOut fully black (1), whatever alpha a running
            // fade had reached.
            script._alpha = fadeIn ? 0 : 1;
            _instance = script;
        }
        else
        {
            _instance._fadeIn = fadeIn;
            _instance._fadeOut = fadeOut;
            _instance._alpha = fadeIn ? 0 : 1;
        }
    }
}
