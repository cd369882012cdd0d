// Stand-in for the ad SDK's bridge (ADControl), not rebuilt: it keeps the state and the callbacks
// that the SDK raises, and prints what the game asks of it.
using UnityEngine;

public class ADControl
{
	static readonly ADControl instance = new ADControl();

	public bool IsCanShowRest;
	public bool IsShow;
	public Callback PanelRestShowCallBack;
	public Callback<string> MiniGameCallBack;
	public Callback<Sprite> IconShowCallBack;
	public Callback<string, object[]> HomeButtonCallBack;

	public static ADControl getInstance() { return instance; }

	public void ShowTableScreenEnum(string screen) { Debug.Log("ad: ShowTableScreenEnum " + screen); }
	public void ShowGameCenter() { Debug.Log("ad: ShowGameCenter"); }
	public void ShowGameRecommend() { Debug.Log("ad: ShowGameRecommend"); }
	public void ShowIconAD() { Debug.Log("ad: ShowIconAD"); }
	public void ShowParentsCenter() { Debug.Log("ad: ShowParentsCenter"); }
}
