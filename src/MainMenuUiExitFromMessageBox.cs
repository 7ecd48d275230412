/*
 * Toggles an exit confirmation with the Escape key through the MainMenuUiMessageBox on the same
 * GameObject: accepting quits the application and cancelling clears the exit flag.
 */
using UnityEngine;

public class MainMenuUiExitFromMessageBox : MonoBehaviour {

	MainMenuUiMessageBox _messageBox;

	//============================================================
	// EXIT LOGIC
	private bool isExit;
	public bool IsExit {
		get{
			return isExit;
		}
		// Each set shows the localized choice box when the value is true and closes the open
		// window when it is false.
		set{
			isExit = value;
			Debug.Log("Call exit");
			if(isExit){
				_messageBox.ShowMessageBox(I2.Loc.ScriptLocalization.Get("EXIT"), I2.Loc.ScriptLocalization.Get("Do you want to exit?"), MainMenuUiMessageBoxType.MessageChoose, OnExitAccept, OnExitCancled);
			}else{
				_messageBox.CloseCurrentmessageBox();
			}
		}
	}
	void Start () {
		_messageBox = GetComponent<MainMenuUiMessageBox>();
	}
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			IsExit = !IsExit;
		}
	}
	/// <summary>
	/// Writes the backing field directly, so the setter's close call does not run again; the window
	/// closes itself after this callback.
	/// </summary>
	void OnExitCancled(){
		isExit = false;
	}
	void OnExitAccept(){
		Application.Quit();
	}
	// END OF EXIT LOGIC
	//=========================================================

}
