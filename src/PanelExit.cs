using UnityEngine;

/// <summary>
/// Dialog shown by type: xiuxi (rest), tuichu (exit) or fanhui (back). Its buttons answer "close"
/// or "quit"; the caller decides what quit means.
/// </summary>
public class PanelExit : MonoBehaviour {

	private Callback<string> callBack;

	public void initDelegate(string type, Callback<string> _callBack)
	{
		// The dialog's sprite is named by its type.
		GetComponent<tk2dSprite>().SetSprite(type);
		callBack = _callBack;
	}

	// The close button removes the dialog.
	void onClose()
	{
		AudioManagerScript.getInstance().playButton();
		callBack("close");
		Destroy(gameObject);
	}

	void onQuit()
	{
		AudioManagerScript.getInstance().playButton();
		callBack("quit");
	}
}
