using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level button in the menu; a locked button cannot be pressed.
/// </summary>
public class LevelButton : MonoBehaviour
{
    public Button Button;
    public Text LevelText;
    public Image Icon;
    public Text RecordText;

    private bool _isUnlocked = true;

    public bool IsUnlocked
    {
        get { return _isUnlocked; }
        set
        {
            _isUnlocked = value;
            if (Button != null)
            {
                Button.interactable = value;
            }
        }
    }
}
