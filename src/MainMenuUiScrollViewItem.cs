/*
 * One entry in a scroll list whose look follows three flags. IsSelected swaps the background
 * between the selected and default colors, IsBlocked dims the icon and shows the lock image, and
 * IsUsed toggles the used marker. Each setter redraws at once.
 */
using UnityEngine;

public class MainMenuUiScrollViewItem : MonoBehaviour {

    public UnityEngine.UI.Image _background;
    public UnityEngine.UI.Image _icon;
    public UnityEngine.UI.Image _lock;
    public UnityEngine.UI.Image _used;
    public UnityEngine.UI.Text _text;
    private bool isBlocked;
    public bool IsBlocked {
        get {
            return isBlocked;
        }
        set {
            isBlocked = value;
            UpdateImages();
        }
    }

    public Color _selectedColor = new Color(1, 1, 1);
    public Color _defaultColor = Color.white;

    private bool isUsed;
    public bool IsUsed {
        get {
            return isUsed;
        }
        set {
            isUsed = value;
            UpdateUsedStatus();
        }
    }

    private bool _isSelected = false;
    public bool IsSelected {
        get {
            return _isSelected;
        }

        set {
            _isSelected = value;
            UpdateImages();
        }
    }

    void UpdateImages() {
        _background.color = _isSelected ? _selectedColor : _defaultColor;
        if (_icon != null) {
            // Only the alpha changes; for example, a white icon becomes (1,1,1,0.3) when blocked
            // and (1,1,1,1) when not.
            _icon.color = new Color(_icon.color.r, _icon.color.g, _icon.color.b, IsBlocked ? 0.3f : 1f);
        }

        if (_lock != null) {
            _lock.gameObject.SetActive(IsBlocked);
        }
    }

    void UpdateUsedStatus() {
        _used.gameObject.SetActive(IsUsed);
    }

	// Use this for initialization
	protected virtual void Awake () {
        // The background's color at load replaces any _defaultColor set in the inspector, so
        // deselecting restores the authored color.
        _defaultColor = _background.color;
	}
	protected virtual void Start () {

	}
	
	// Update is called once per frame
	protected virtual void Update () {
	
	}

    public virtual void OnClick() {

    }
}
