/*
 * Animates the alpha of the Image or Text on the same GameObject while keeping the RGB of
 * DefaultColor, which is captured in Awake. Every write to curretValue pushes the new color to the
 * target. Update moves that value from From toward To at Speed per second, and Style decides what
 * happens near To. Reset puts the value back to From and runs on every enable, so a re-enabled
 * object starts the tween again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TweenAlpha_StandartGUI : MonoBehaviour
{
    /// <summary>
    /// Once stops at To. Loop jumps back to From near To, and PinPong does the same while counting
    /// cycles. PinPong3 also counts and ends after PingPongIterationMax cycles.
    /// </summary>
    public enum TweenStyle {
        Once,
        Loop,
        PinPong3,
        PinPong,
    }

    public enum TweenTargetType {
        Image,
        Text,
    }

    protected TweenTargetType TweenTarget;

    public TweenStyle Style;

    public float From = 1f;
    public float To;
    public float Speed = 0.3f;
    public Color DefaultColor;
    public int PingPongIterationMax = 10;

    private UnityEngine.UI.Image curImage;
    private UnityEngine.UI.Text currentText;
    private float curValue;
    protected int CurrentPingPongIterations;
    protected bool IsCompleted;

    public void Reset() {
        curretValue = From;
        IsCompleted = false;
    }

    void Awake() {
        if (gameObject.GetComponent<UnityEngine.UI.Image>() != null) {
            TweenTarget = TweenTargetType.Image;
        }

        // Text is checked last, so an object with both components tweens the Text.
        if (gameObject.GetComponent<UnityEngine.UI.Text>() != null) {
            TweenTarget = TweenTargetType.Text;
        }

        DefaultColor = (TweenTarget == TweenTargetType.Image) ? CurrentImage.color : CurrentText.color;
        Reset();
    }

    void OnEnable() {
        Reset();
    }

    protected UnityEngine.UI.Image CurrentImage {
        get
        {
            return curImage ?? (curImage = GetComponent<UnityEngine.UI.Image>());
        }
    }

    protected UnityEngine.UI.Text CurrentText {
        get
        {
            return currentText ?? (currentText = GetComponent<UnityEngine.UI.Text>());
        }
    }

    protected float curretValue {
        get {
            return curValue;
        }
        set {
            curValue = value;
            Color valueToShow = new Color(DefaultColor.r, DefaultColor.g, DefaultColor.b, curValue);
            switch (TweenTarget) {
                case TweenTargetType.Image:
                    if (CurrentImage != null) {
                        CurrentImage.color = valueToShow;
                    }
                    break;

                case TweenTargetType.Text:
                    if (CurrentText != null) {
                        CurrentText.color = valueToShow;
                    }
                    break;
            }
        }
    }

    void Update() {
        if (IsCompleted) {
            return;
        }

        switch (Style) {
            case TweenStyle.Loop:
                curretValue = Mathf.MoveTowards(curretValue, To, Speed * Time.deltaTime);
                // The 0.05 margin restarts the tween just before To. With From 1, To 0 and Speed
                // 0.3, the value falls 0.3 per second and jumps back to 1 after about 3.2 seconds.
                if (Math.Abs(curretValue - To) < 0.05f) {
                    curretValue = From;
                }
                break;

            case TweenStyle.Once:
                curretValue = Mathf.MoveTowards(curretValue, To, Speed * Time.deltaTime);
                break;

            case TweenStyle.PinPong3:
                curretValue = Mathf.MoveTowards(curretValue, To, Speed * Time.deltaTime);
                if (Math.Abs(curretValue - To) < 0.05f) {
                    curretValue = From;
                    CurrentPingPongIterations++;
                    if (CurrentPingPongIterations >= PingPongIterationMax) {
                        // After the last cycle the alpha stays at full 1 whatever From and To are,
                        // and the component removes itself; with the defaults above and 10 cycles
                        // that is about 32 seconds.
                        curretValue = 1;
                        IsCompleted = true;
                        Destroy(this);
                    }
                }
                break;

            case TweenStyle.PinPong:
                curretValue = Mathf.MoveTowards(curretValue, To, Speed * Time.deltaTime);
                if (Math.Abs(curretValue - To) < 0.05f) {
                    curretValue = From;
                    CurrentPingPongIterations++;
                }
                break;

            default: { break; }
        }
    }
}
