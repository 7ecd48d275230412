using UnityEngine;


/// <summary>
/// Main menu panel. Each time it is enabled, it shows the idle-kick notice if the state machine
/// holds one.
/// </summary>
public class MainMenuUiMainPanelBehaviour : MainMenuUiPanelBase {

    MainMenuUiState _uiStateBehaviour;
    LegionStateMachine _stateMachine;

    public UnityEngine.UI.Button ShopButton;
    public UnityEngine.UI.Button InventoryButton;

    void Awake() {
        _uiStateBehaviour = FindObjectOfType<MainMenuUiState>();
        _stateMachine = FindObjectOfType<LegionStateMachine>();
    }

    /// <summary>
    /// Awake has already run on this object, so _stateMachine has been looked up by this point. The
    /// check waits for the next update, after the scene's Start calls and its state change.
    /// </summary>
    void OnEnable(){
        Invoke("CheckStateMessages", 0);
    }

    void CheckStateMessages(){
        // With no LegionStateMachine in the scene, the check is skipped.
        if (_stateMachine == null) {
            return;
        }

        LegionStateMessage message = _stateMachine.HasMessageOnCurrentState(LegionStateMessageType.KICKED_BY_ACTION_TIME_OUT);
        if (message != null) {
            MainMenuUiMessageBox _messageBox = FindObjectOfType<MainMenuUiMessageBox>();
            // Plain message with no callbacks and the exit button hidden (last argument false).
            _messageBox.ShowMessageBox(
                "Превышен лимит ожидания действий",
                "Вы автоматически завершаете бой из-за отсутствия каких-либо действий с вашей стороны",
                MainMenuUiMessageBoxType.Message,
                null,
                null,
				false
                );

            // The message is removed after it is shown, so enabling the panel again does not
            // repeat the notice.
            _stateMachine.DestroyMessage(message);
        }
    }

    public void OnCallMultiplayerChoose() {
        _uiStateBehaviour.ChangeState(MainMenuUiState.UserInterfaceState.Multiplayer);
    }

	public void OnCallInventoryShop(){
		_uiStateBehaviour.ChangeState(MainMenuUiState.UserInterfaceState.Inventory);
	}


	// Update is called once per frame
	void Update () {
	
	}

}
