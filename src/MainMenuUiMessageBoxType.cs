/// <summary>
/// Message box windows: a plain message (OK) or a choice (OK and Cancel).
/// </summary>
public enum MainMenuUiMessageBoxType
{
    Message,
    MessageChoose
}
