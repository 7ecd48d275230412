/*
 * Eases a UI Slider toward Value each frame, while the optional text shows Value itself rather
 * than the eased number.
 */
using UnityEngine;

public class UiSlider : MonoBehaviour {
    public UnityEngine.UI.Slider _slider;
    public UnityEngine.UI.Text _valueText;
    private float _value;
    public float Value {
        get {
            return _value;
        }
        set {
            _value = value;
        }
    }

    public const float SLIDERS_SMOOTH_SPEED = 0.3f;
    private float _realValue;
    private float _realValueRef;

    void Awake() {
        if (_slider == null) {
            _slider = GetComponent<UnityEngine.UI.Slider>();
        }
    }

    void Update() {
        // SmoothDamp keeps its velocity in _realValueRef between frames and reaches Value in
        // roughly 0.3 seconds; _realValue starts at 0, so the slider first rises from 0.
        _realValue = Mathf.SmoothDamp(_realValue, Value, ref _realValueRef, SLIDERS_SMOOTH_SPEED);
        _slider.value = _realValue;
        if (_valueText != null) {
            _valueText.text = Value.ToString();
        }
    }
}
