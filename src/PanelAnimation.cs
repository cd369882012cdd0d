/*
 * Slides a panel in from above and out again, locking input and masking the screen while it moves.
 * Entry tweens Y from 9.6 to 0 in 0.3 s. Each exit tweens back to 9.6, then, by mode, destroys the
 * panel, revives its caller or sends itself a callback. saveMyCaller must run before an exit that
 * revives the caller.
 */
using UnityEngine;
using DG.Tweening;
public class PanelAnimation : MonoBehaviour {

	private GameObject callByWho = null;
	private float moveTime = 0.3f;
	void OnEnable()
	{
		LockScreen.getInstance().lockAll();
		PanelMask.getInstance().maskAll();

		gameObject.transform.localPosition = new Vector3(0,9.6f,-3);
		transform.DOMoveY(0,moveTime, false).SetEase(Ease.Linear).OnComplete(delegate{
			onDownOver("enable");
		});
	}

	void onShowAgain()
	{
		callBack("showAgainRefleshData");
		PanelMask.getInstance().maskAll();
		
		gameObject.transform.localPosition = new Vector3(0,9.6f,-3);
		transform.DOMoveY(0,moveTime, false).SetEase(Ease.Linear).OnComplete(delegate{
			onDownOver("showAgain");
		});
	}

	private void onDownOver(string str)
	{
		if(str.Equals("enable"))
		{
			LockScreen.getInstance().unlockAll();
			// This is sent to the panel's own GameObject once the first slide-in ends and input is
			// unlocked.
			gameObject.SendMessage("panelAnimationOver");
		}
		if(str.Equals("showAgain"))
		{
			LockScreen.getInstance().unlockAll();
		}
	}

	void destroy()
	{
		LockScreen.getInstance().lockAll();
		transform.DOMoveY(9.6f,moveTime, false).SetEase(Ease.Linear).OnComplete(delegate{
			onUpOver("end");
		});
	}


	void destroyAndShowVisible()
	{
		LockScreen.getInstance().lockAll();
		transform.DOMoveY(9.6f,moveTime, false).SetEase(Ease.Linear).OnComplete(delegate{
			onUpOver("show");
		});
	}
	void gotoVisible()
	{
		LockScreen.getInstance().lockAll();
		transform.DOMoveY(9.6f,moveTime, false).SetEase(Ease.Linear).OnComplete(delegate{
			onUpOver("hide");
		});
	}
	void destroyAndCallOther()
	{
		LockScreen.getInstance().lockAll();
		transform.DOMoveY(9.6f,moveTime, false).SetEase(Ease.Linear).OnComplete(delegate{
			onUpOver("callOther");
		});
	}

	private void onUpOver(string str)
	{
		PanelMask.getInstance().unMaskAll();
		if(str.Equals("end"))
		{
			LockScreen.getInstance().unlockAll();

			callByWho = null;
			Destroy(gameObject);
		}
		else if(str.Equals("show"))
		{
			// Unlike end, this mode leaves input locked. If the caller is another PanelAnimation,
			// its onShowAgain unlocks input when its slide lands.
			callByWho.SendMessage("onShowAgain");
			callByWho =null;
			Destroy(gameObject);
		}
		else if(str.Equals("hide"))
		{
			callBack("onHideOver");
		}
		else if(str.Equals("callOther"))
		{
			callBack("onDestroyOver");
			callByWho = null;
			Destroy(this.gameObject);
		}

	}


	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void saveMyCaller()
	{
		callByWho = Exchange.visibleGO;
		// Clearing the handoff slot stops the next panel from picking up the same caller.
		Exchange.visibleGO = null;
	}

	private void callBack(string functionName)
	{
		// Messages go to this panel's own GameObject, not to callByWho.
		gameObject.SendMessage(functionName);
	}
}
