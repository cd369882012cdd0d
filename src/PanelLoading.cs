using UnityEngine;

/// <summary>
/// Loading panel; PanelAnimation beside it slides it in and then sends panelAnimationOver.
/// </summary>
public class PanelLoading : MonoBehaviour {

	private Callback<string> callBack;

	public void initDelegate(Callback<string> _callBack)
	{
		callBack = _callBack;
	}

	// The panel has slid in and covers the screen.
	void panelAnimationOver()
	{
		callBack("close");
	}
}
