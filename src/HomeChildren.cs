/*
 * Runs the home screen. On the first Start in the process it creates a video player and plays an
 * intro clip, then calls init when the clip ends. On later Starts it calls init at once. init
 * animates the start button, fits the background, starts audio and subscribes four handlers to
 * ADControl callbacks. onStart and onMiniGame ("success") both remove those same four handlers.
 * onStart then pulses the button and opens a loading panel whose "close" result loads the draw
 * scene. onQuit writes the saved sprite to disk and opens an exit panel.
 */
using UnityEngine;
using DG.Tweening;
using System.IO;

public class HomeChildren : MonoBehaviour
{

    /// <summary>
	/// The panel exit instantiate.
	/// </summary>
    public GameObject panelExitInstantiate;

    /// <summary>
    /// The panel loading instantiate.
    /// </summary>
    public GameObject panelLoadingInstantiate;

    /// <summary>
	/// The bg.
	/// </summary>
    public GameObject bg;

    /// <summary>
    /// The start button.
    /// </summary>
    public GameObject buttonStart;

    /// <summary>
	/// The video control instantiate.
	/// </summary>
    public GameObject videoControlInstantiate;

    /// <summary>
	/// The video control.
	/// </summary>
    public MediaPlayerCtrl videoControl;

    /// <summary>
	/// The button icon.
	/// </summary>
    public GameObject buttonIcon;

    /// <summary>
	/// The button parent.
	/// </summary>
    public GameObject buttonParent;

    /// <summary>
	/// The button oma.
	/// </summary>
    public GameObject buttonOma;

    /// <summary>
    /// The button apps.
    /// </summary>
    public GameObject buttonApps;

    /// <summary>
	/// The is movie.
	/// </summary>
    public static bool isMovie = false;

    /// <summary>
	/// Init
	/// </summary>
	void Start()
    {
        // isMovie is static, so it keeps its value across scene reloads for the life of the
        // process. The intro runs only on the first Start, and every later visit goes straight to
        // init.
        if (!isMovie)
        {
            isMovie = true;
            GameObject goVideo = GameObject.Instantiate(videoControlInstantiate) as GameObject;
            if (UIadaptation.IsScreenAbove16_9)
            {
            }
            videoControl = goVideo.GetComponent<MediaPlayerCtrl>();
            // The handlers are attached before Load is called. On this path init runs only from
            // OnVideoEnd, so home setup waits until the clip finishes.
            videoControl.OnEnd += OnVideoEnd;
            videoControl.OnReady += OnVideoReady;
            videoControl.OnVideoFirstFrameReady += OnVideoFirstFrameReady;
            videoControl.Load("htt.mp4");
        }
        else
        {
            init();
        }
    }

    /// <summary>
    /// Panels the rest show callBack.
    /// 休息时间弹出框
    /// </summary>
    private void onPanelRestShow()
    {
        // IsCanShowRest is cleared and IsShow set while the rest panel is open. The callback
        // restores both only on a "quit" result, which is also the only result that destroys the
        // panel.
        ADControl.getInstance().IsCanShowRest = false;
        ADControl.getInstance().IsShow = true;

        GameObject panelExit = GameObject.Instantiate(panelExitInstantiate) as GameObject;
        panelExit.GetComponent<PanelExit>().initDelegate("xiuxi", str =>
        {
            if (str.Equals("quit"))
            {
                Destroy(panelExit);

                ADControl.getInstance().IsCanShowRest = true;
                ADControl.getInstance().IsShow = false;
            }
        });
    }

    /// <summary>
    /// Ons the icon show.
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    private void onIconShow(Sprite sprite)
    {
        buttonIcon.SetActive(true);
        // Each axis is scaled by 97 divided by the texture's pixel size, so every icon gets the
        // same footprint. For example, a 194×97 texture gets scale (0.5, 1, 1).
        float scalex = 97f / sprite.texture.width;
        float scaley = 97f / sprite.texture.height;
        buttonIcon.transform.Find("sprite").GetComponent<SpriteRenderer>().sprite = sprite;
        buttonIcon.transform.Find("sprite").transform.localScale = new Vector3(scalex, scaley, 1);
    }

    /// <summary>
    /// Ons the mini game.
    /// 小游戏引导流程结束
    /// </summary>
    /// <param name="str">String.</param>
    private void onMiniGame(string str)
    {
        // Only "success" has an effect: key routing leaves this object, effects are muted, and the
        // four handlers added in init are removed.
        if (str.Equals("success"))
        {
            keyMonitor.getInstance().CurrentReceiver = null;
            AudioManagerScript.getInstance().muteEffect();
            ADControl.getInstance().MiniGameCallBack -= onMiniGame;
            ADControl.getInstance().IconShowCallBack -= onIconShow;
            ADControl.getInstance().PanelRestShowCallBack -= onPanelRestShow;
            ADControl.getInstance().HomeButtonCallBack -= onHomeButton;
        }
    }

    /// <summary>
    /// Ons the home button.
    /// </summary>
    /// <param name="buttonName">Button name.</param>
    /// <param name="objects">Objects.</param>
    private void onHomeButton(string buttonName, object[] objects)
    {
        // The checks are separate ifs rather than else-if, so a name is tested against every case.
        // In the flag cases only the string "1" shows a button; no branch here hides one.
        if (buttonName.Equals("leftTop"))
        {
            if ((objects[0] as string).Equals("1"))
            {
                buttonParent.SetActive(true);
            }
        }

        if (buttonName.Equals("rightTop"))
        {
            if ((objects[0] as string).Equals("1"))
            {
                buttonOma.SetActive(true);
            }
        }

        if (buttonName.Equals("rightBottom"))
        {
            if ((objects[0] as string).Equals("1"))
            {
                buttonApps.SetActive(true);
            }
        }

        // This slot carries a Sprite instead of a flag string. It is sized like onIconShow but
        // with 99 per axis, so a 198-pixel-wide texture gets x scale 0.5.
        if (buttonName.Equals("leftBottom"))
        {
            if (objects != null)
            {
                Sprite sprite = objects[0] as Sprite;
                buttonIcon.SetActive(true);
                float scalex = 99f / sprite.texture.width;
                float scaley = 99f / sprite.texture.height;
                buttonIcon.transform.Find("sprite").GetComponent<SpriteRenderer>().sprite = sprite;
                buttonIcon.transform.Find("sprite").transform.localScale = new Vector3(scalex, scaley, 1);
            }
        }

        // Exchange.effectSound and Exchange.bgSound hold 1 or 0, and any value other than "1"
        // counts as off.
        if (buttonName.Equals("effect"))
        {
            if ((objects[0] as string).Equals("1"))
            {
                Exchange.effectSound = 1;
            }
            else
            {
                Exchange.effectSound = 0;
                AudioManagerScript.getInstance().muteEffect();
            }
        }

        if (buttonName.Equals("bg"))
        {
            if ((objects[0] as string).Equals("1"))
            {
                Exchange.bgSound = 1;
                AudioManagerScript.getInstance().playBG(true);
            }
            else
            {
                Exchange.bgSound = 0;
                AudioManagerScript.getInstance().playBG(false);
            }
        }
    }

    /// <summary>
	/// Called when [video first frame ready].
	/// </summary>
    private void OnVideoFirstFrameReady()
    {
        if (UIadaptation.IsScreenAbove16_9)
        {
        }
        // The video surface is made visible only once its first frame is ready.
        videoControl.gameObject.GetComponent<MeshRenderer>().enabled = true;
    }

    /// <summary>
    /// Raises the video ready event.
    /// </summary>
    private void OnVideoReady()
    {
        // Sets the volume to 0.4 and puts the video mesh on the Default sorting layer at order 0,
        // then starts playback.
        videoControl.SetVolume(0.4f);
        videoControl.GetComponent<MeshRenderer>().sortingLayerName = "Default";
        videoControl.GetComponent<MeshRenderer>().sortingOrder = 0;
        videoControl.Play();
    }

    /// <summary>
    /// Raises the video end event.
    /// </summary>
    private void OnVideoEnd()
    {
        // The player is unloaded and its object destroyed before init sets up the home screen.
        videoControl.UnLoad();
        Destroy(videoControl.gameObject);
        init();
    }

    /// <summary>
    /// Sets the current GO.
    /// </summary>
    private void setCurrentGO()
    {
        keyMonitor.getInstance().CurrentReceiver = gameObject;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void init()
    {
        // init is reached once per Start, either directly or after the intro ends. The +=
        // subscriptions below have no guard, so a second call would make each callback run its
        // handler twice.
        ADControl.getInstance ().ShowTableScreenEnum (TableScreenEnum.HOME.ToString ());

        //开启声音侦听器
        AudioManagerScript.getInstance().setListener(true);

        //将接收的消息发送到这里
        keyMonitor.getInstance().CurrentReceiver = gameObject;

        //按钮加载动作
        buttonStart.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 1f).SetLoops(-1, LoopType.Yoyo);

        //背景调整至适配
        if (UIadaptation.IsScreenAbove16_9)
        {
            // On screens wider than 16:9 the background is stretched horizontally by
            // ScreenScale_Base16_9; its y scale stays 1.
            bg.transform.localScale = new Vector3(UIadaptation.ScreenScale_Base16_9, 1f, 1f);
        }

        //播放背景音效
        AudioManagerScript.getInstance().playBG(true);
        AudioManagerScript.getInstance().playEffect(1);

        //休息时间侦听器
        ADControl.getInstance().IsCanShowRest = true;
        // This handler and the three below are removed together in onStart and in onMiniGame.
        ADControl.getInstance().PanelRestShowCallBack += onPanelRestShow;

        //小广告侦听器
        buttonIcon.SetActive(false);
        // All ad buttons start hidden; onHomeButton and onIconShow reveal them one by one as
        // ADControl reports them.
        buttonParent.SetActive(false);
        buttonOma.SetActive(false);
        buttonApps.SetActive(false);
        ADControl.getInstance().IconShowCallBack += onIconShow;

        //小游戏侦听器
        ADControl.getInstance().MiniGameCallBack += onMiniGame;

        //按钮广告侦听器
        ADControl.getInstance().HomeButtonCallBack += onHomeButton;
    }

    /// <summary>
    /// 电视遥控器
    /// </summary>
    /// <param name="kc">Kc.</param>
    private void onKeyCode(KeyCode kc)
    {
        // Escape and the A key both open the exit dialog.
        if (kc == KeyCode.Escape || kc == KeyCode.A)
        {
            onQuit();
        }
    }

    /// <summary>
	/// 开始游戏
	/// </summary>
    private void onStart()
    {
        // The handlers are removed first, before the tween, so no ADControl callback reaches this
        // object while the scene is being left.
        ADControl.getInstance().MiniGameCallBack -= onMiniGame;
        ADControl.getInstance().IconShowCallBack -= onIconShow;
        ADControl.getInstance().PanelRestShowCallBack -= onPanelRestShow;
        ADControl.getInstance().HomeButtonCallBack -= onHomeButton;
        AudioManagerScript.getInstance().playOMAButton();

        // DOKill stops init's endless yoyo. Two Yoyo loops then grow the button by 10% and shrink
        // it back, 0.2 s in total, using the x scale for both axes; for example 1.05 goes to 1.155
        // and back.
        buttonStart.transform.DOKill();
        float tarScaleX = buttonStart.transform.localScale.x;
        buttonStart.transform.DOScale(new Vector3(tarScaleX * 1.1f, tarScaleX * 1.1f, 1f), 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            ADControl.getInstance().IsCanShowRest = false;

            GameObject loading = GameObject.Instantiate(panelLoadingInstantiate) as GameObject;
            loading.GetComponent<PanelLoading>().initDelegate(str =>
            {
                if (str.Equals("close"))
                {
                    // The draw scene loads only when the loading panel reports "close".
                    Application.LoadLevel("draw");
                }
            });
        });

        // The collider is disabled at once, before the pulse finishes, so the button stops taking
        // raycast hits.
        buttonStart.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void onQuit()
    {
        AudioManagerScript.getInstance().playOMAButton();

        // A non-null Exchange.SaveSprite is written as save.png under persistentDataPath,
        // replacing any earlier file. This happens before the dialog opens, so it is saved even if
        // the player cancels.
        if (Exchange.SaveSprite != null)
        {
            byte[] bytes = Exchange.SaveSprite.texture.EncodeToPNG();
            string filePath = Application.persistentDataPath + "/save.png";
            File.WriteAllBytes(filePath, bytes);
        }

        ADControl.getInstance().IsCanShowRest = false;
        ADControl.getInstance().IsShow = true;

        GameObject panelExit = Instantiate(panelExitInstantiate) as GameObject;
        panelExit.GetComponent<PanelExit>().initDelegate("tuichu", str =>
        {
            // IsShow is cleared on any result. "close" also re-allows the rest panel, while "quit"
            // ends the application and leaves IsCanShowRest false.
            ADControl.getInstance().IsShow = false;
            if (str.Equals("close"))
            {
                ADControl.getInstance().IsCanShowRest = true;
            }
            else if (str.Equals("quit"))
            {
                Application.Quit();
            }
        });
    }

    /// <summary>
    /// 展示游戏中心
    /// </summary>
    private void showGameCenter()
    {
        AudioManagerScript.getInstance().playOMAButton();
        // Each of the four show methods plays the button sound and then calls the matching
        // ADControl method.
        ADControl.getInstance().ShowGameCenter();
    }

    /// <summary>
    /// 展示游戏推荐
    /// </summary>
    private void showGameRecommend()
    {
        AudioManagerScript.getInstance().playOMAButton();
        ADControl.getInstance().ShowGameRecommend();
    }

    /// <summary>
    /// 展示图标广告
    /// </summary>
    private void showIconAD()
    {
        AudioManagerScript.getInstance().playOMAButton();
        ADControl.getInstance().ShowIconAD();
    }

    /// <summary>
    /// 展示家长中心
    /// </summary>
    private void showParentsCenter()
    {
        AudioManagerScript.getInstance().playOMAButton();
        ADControl.getInstance().ShowParentsCenter();
    }
}
