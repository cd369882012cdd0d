/*
 * Controls a circle sprite whose child dots lie on a spiral, with the selected dot tinted in the
 * pen colour. init picks a radius R and an offset deg from the sprite name and builds the dots;
 * getSave can rebuild them from PlayerPrefs. On the "touchIn" message the circle zooms to the
 * screen centre and turns on the dot colliders. The next click in Update either picks a dot or
 * cancels, and touchOut animates the circle back. Messenger messages set the size, colour,
 * selected dot, spark visibility and saving, and changes go out as "changeR", "changeDot" and
 * "newVectorLine".
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class MoveCircle : MonoBehaviour
{

    /// <summary>
    /// R is the spiral's limit radius, set from the size table in init or from the save in getSave.
    /// deg is set alongside it and only forwarded in "changeR".
    /// </summary>
    public float R;
    public float rNum;
    public float deg;
    public List<GameObject> dotArray;
    public GameObject dotInstantiate;
    public Color penColor;
    public GameObject currentDot;
    /// <summary>
    /// isCheck is true only from the end of the touchIn zoom until the next click or Escape; Update
    /// ignores input otherwise.
    /// </summary>
    private bool isCheck;
    /// <summary>
    /// savePos and saveScale hold the local position and x scale from before the zoom, which
    /// touchOut tweens back to.
    /// </summary>
    private Vector3 savePos;
    private float saveScale;

    public GameObject mask;
    public GameObject huohua;
    public GameObject panel_control;

    private bool isTouchMe;

    void Start()
    {
        init();

        // init runs before the listeners and before getSave. When a save exists, getSave's rebuild
        // replaces the dots init built.
        Messenger.AddListener<float>("changePanelLeft", onChangePanelLeft);
        Messenger.AddListener<Color>("changeColor", onChangeColor);
        Messenger.AddListener<GameObject>("changeDot", onChangeDot);
        Messenger.AddListener<bool, float>("gearMove", onMove);
        Messenger.AddListener("touchIn", touchIn);
        Messenger.AddListener("saveData", onSaveData);

        // SendMessage calls onChangeDot by name on panel_control's components, passing the dot
        // init just chose.
        panel_control.SendMessage("onChangeDot", currentDot);

        getSave();
    }

    void Update()
    {
        // eulerAngles is a world rotation, so resetting it every frame keeps the spark unrotated
        // however the circle turns.
        huohua.transform.eulerAngles = Vector3.zero;

        if (isCheck)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Any click while zoomed ends the zoom. On the "iner" area, on an untagged
                // collider or on nothing, it only zooms out; on a dot it can also switch the pen
                // dot.
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject go = hit.collider.gameObject;
                    if (go.tag.Equals("iner"))
                    {
                        isCheck = false;
                        touchOut();
                    }
                    else if (go.tag.Equals("dot"))
                    {
                        AudioManagerScript.getInstance().playOMAMapButton();
                        // Clicking the dot that is already current changes nothing except closing
                        // the zoom. Another dot is sent through "changeDot", which this class also
                        // handles in onChangeDot.
                        if (!go.Equals(currentDot))
                        {
                            Messenger.Broadcast<GameObject>("changeDot", go);
                            Messenger.Broadcast("newVectorLine");
                        }
                        isCheck = false;
                        touchOut();
                    }
                    else
                    {
                        isCheck = false;
                        touchOut();
                    }
                }
                else
                {
                    isCheck = false;
                    touchOut();
                }
            }
        }
    }

    private void setCurrentGO()
    {
        keyMonitor.getInstance().CurrentReceiver = this.gameObject;
    }

    private void onKeyCode(KeyCode kc)
    {
        if (kc == KeyCode.Escape)
        {
            isCheck = false;
            touchOut();
        }
    }

    /// <summary>
    /// 判断尺寸，初始化
    /// </summary>
    private void init()
    {
        // Earlier dots are destroyed and the list cleared before rebuilding, so a size change
        // leaves no stale dots.
        if (dotArray.Count > 0)
        {
            for (int i = 0; i <= dotArray.Count - 1; i++)
            {
                Destroy(dotArray[i]);
            }
            dotArray.Clear();
        }
        GameObject go = null;
        string spriteStr = GetComponent<tk2dSprite>().CurrentSprite.name;//黑圆的取值
        // stand selects the stop margin below. Sprite "32" maps to 24; a name not in the table
        // leaves stand at 0 and keeps the previous R and deg.
        float stand = 0f;//32时特殊处理
        if (spriteStr.Equals("32"))
        {
            stand = 24f;
            R = 0.66f;//半径
            deg = -4f;
        }
        else if (spriteStr.Equals("40"))
        {
            stand = 40f;
            R = 0.8f;
            deg = -3f;
        }
        else if (spriteStr.Equals("48"))
        {
            stand = 48f;
            R = 0.945f;
            deg = -2.45f;
        }
        else if (spriteStr.Equals("50"))
        {
            stand = 50f;
            R = 0.98f;
            deg = 0.7f;//特殊处理
        }
        else if (spriteStr.Equals("52"))
        {
            stand = 52f;
            R = 1.024f;
            deg = -2.31f;
        }
        else if (spriteStr.Equals("60"))
        {
            stand = 60f;
            R = 1.158f;
            deg = -2.22f;
        }
        else if (spriteStr.Equals("64"))
        {
            stand = 64f;
            R = 1.22f;
            deg = -2.38f;
        }
        else if (spriteStr.Equals("72"))
        {
            stand = 72f;
            R = 1.354f;
            deg = -2f;
        }
        else if (spriteStr.Equals("75"))
        {
            stand = 75f;
            R = 1.414f;
            deg = -1.57f;
        }
        else if (spriteStr.Equals("84"))
        {
            stand = 84f;
            R = 1.571f;
            deg = -1.47f;
        }
        float angle = 0f;
        float r = 0f;
        // Each step moves 0.07 outward and 45° around, and stops once r reaches R minus a margin:
        // 0.5 when stand is 52 or more, 0.35 for 24, otherwise 0.4. For "40" (R 0.8, stop at 0.4)
        // the candidates are r 0.07 to 0.35 at 45° to 225°. The r 0.14 point lies about 0.10 from
        // the first dot and is skipped, leaving dot1, dot3, dot4 and dot5.
        for (int i = 0; ; i++)
        {
            r += 0.07f;
            if (stand >= 52f)
            {
                if (r >= (R - 0.5f))
                    break;
            }
            else if (stand == 24f)
            {
                if (r >= (R - 0.35f))
                    break;
            }
            else
            {
                if (r >= (R - 0.4f))
                    break;
            }
            angle += 45f;
            float  x = r * Mathf.Cos(angle * Mathf.PI / 180);
            float  y = r * Mathf.Sin(angle * Mathf.PI / 180);
            Vector2 pos = new Vector2(x, y);
            // A candidate within 0.15 of the last dot added is skipped, measured with pos widened
            // to a Vector3 with z 0. Names come from the loop index, so skipped steps leave gaps
            // in the numbering.
            if (dotArray.Count >= 1)
            {
                if (Vector3.Distance(pos, dotArray[dotArray.Count - 1].transform.localPosition) <= 0.15f)
                {
                    continue;
                }
            }
            go = GameObject.Instantiate(dotInstantiate) as GameObject;
            dotArray.Add(go);
            go.transform.parent = this.transform;
            go.transform.localPosition = pos;
            go.name = "dot" + (i + 1).ToString();
            // Colliders stay off until touchIn enables them. A fully transparent colour hides the
            // dot's colour layer.
            go.GetComponent<BoxCollider>().enabled = false;
            go.transform.Find("color").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        }
        // The last dot created, which is the outermost, becomes current and takes the pen colour.
        currentDot = go;
        go.transform.Find("color").GetComponent<tk2dSprite>().color = penColor;
        this.gameObject.GetComponent<tk2dSprite>().refleshMeshCollider();
    }

    /// <summary>
    /// 点击白圆，挪到屏幕中心
    /// </summary>
    private void touchIn()
    {
        isTouchMe = true;

        AudioManagerScript.getInstance().playOMAMapButton();

        mask.SetActive(true);
        LockScreen.getInstance().lockAll();
        string spriteStr = GetComponent<tk2dSprite>().CurrentSprite.name;
        // The sprite name is parsed as an integer size to pick the zoom: smaller circles zoom
        // more, from 2 for 32 down to 1.4 for 84. Any other size keeps 1.
        int size = int.Parse(spriteStr);
        float endScale = 1f;
        if (size == 32)
        {
            endScale = 2f;
        }
        else if (size == 40)
        {
            endScale = 1.9f;
        }
        else if (size == 48)
        {
            endScale = 1.8f;
        }
        else if (size == 50)
        {
            endScale = 1.7f;
        }
        else if (size == 52)
        {
            endScale = 1.6f;
        }
        else if (size == 60)
        {
            endScale = 1.6f;
        }
        else if (size == 64)
        {
            endScale = 1.6f;
        }
        else if (size == 72)
        {
            endScale = 1.5f;
        }
        else if (size == 75)
        {
            endScale = 1.5f;
        }
        else if (size == 84)
        {
            endScale = 1.4f;
        }

        // Dot colliders are on only while zoomed, so Update's raycast can hit dots then.
        for (int i = 0; i <= dotArray.Count - 1; i++)
        {
            dotArray[i].GetComponent<BoxCollider>().enabled = true;
        }
        // The pre-zoom state is recorded here for touchOut to restore.
        savePos = this.transform.localPosition;
        saveScale = this.transform.localScale.x;

        // Scale and move both run for 0.3 s, and the screen stays locked until the move completes.
        // Then isCheck opens input and this object becomes the key receiver.
        this.transform.DOScale(new Vector3(endScale, endScale, 1f), 0.3f).SetEase(Ease.InOutQuad);
        this.transform.DOMove(new Vector3(0,0,1f), 0.3f).OnComplete(() =>
        {
           isCheck = true;
           LockScreen.getInstance().unlockAll();
           setCurrentGO();
        }).SetEase(Ease.InOutQuad);
    }

    /// <summary>
    /// 点击白圆，返回游戏界面
    /// </summary>
    private void touchOut()
    {
        AudioManagerScript.getInstance().playOMAMapButton();

        isTouchMe = false;
        
        mask.SetActive(false);
        // The screen is locked during the return tween, and "touchOut" is broadcast only once the
        // circle is back at savePos.
        LockScreen.getInstance().lockAll();
        for (int i = 0; i <= dotArray.Count - 1; i++)
        {
            dotArray[i].GetComponent<BoxCollider>().enabled = false;
        }
        this.transform.DOScale(new Vector3(saveScale, saveScale, 1f), 0.3f).SetEase(Ease.InOutQuad);
        this.transform.DOLocalMove(savePos, 0.3f).OnComplete(() =>
        {
            LockScreen.getInstance().unlockAll();
            Messenger.Broadcast("touchOut");
        }).SetEase(Ease.InOutQuad);
    }

    /// <summary>
    /// 左面板改变尺寸
    /// </summary>
    private void onChangePanelLeft(float r)
    {
        // The float size is truncated to choose the sprite, so 48.9 selects "48". init then
        // rebuilds the dots, and the size, new R and deg are broadcast together.
        GetComponent<tk2dSprite>().SetSprite(((int)r).ToString());
        init();
        Messenger.Broadcast<float,float,float>("changeR",r,R,deg);
        // This "changeDot" also reaches this class's own onChangeDot, which clears and then
        // re-colours the same dot, so it stays coloured.
        Messenger.Broadcast<GameObject>("changeDot", currentDot);
        Messenger.Broadcast("newVectorLine");
    }

    /// <summary>
    /// 颜色改变
    /// </summary>
    /// <param name="c">C.</param>
    private void onChangeColor(Color c)
    {
        penColor = c;
       // The new colour applies to the current dot at once and to any dot chosen later.
       if(currentDot!=null)
        currentDot.transform.Find("color").GetComponent<tk2dSprite>().color = penColor;
    }

    /// <summary>
    /// 画笔改变
    /// </summary>
    /// <param name="go">Go.</param>
    private void onChangeDot(GameObject go)
    {
        // The old dot is made transparent before the new one takes the pen colour, so the colour
        // moves with the selection. currentDot must already be set.
        currentDot.transform.Find("color").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        currentDot = go;
        currentDot.transform.Find("color").GetComponent<tk2dSprite>().color = penColor;
    }

    /// <summary>
    /// 控制火花是否可见
    /// </summary>
    /// <param name="isMove">If set to <c>true</c> is move.</param>
    /// <param name="d">D.</param>
    private void onMove(bool isMove, float d)
    {
        // Only isMove matters here; the float argument is not read.
        if (isMove)
        {
            huohua.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        { 
            huohua.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// 保存信息
    /// </summary>
    private void onSaveData()
    {
        // Stores the selected dot's name, the local x/y, the z rotation and R. getSave reads back
        // "dot" and "R".
        PlayerPrefs.SetString("dot", currentDot.name);
        PlayerPrefs.SetFloat("posX", this.gameObject.transform.localPosition.x);
        PlayerPrefs.SetFloat("posY", this.gameObject.transform.localPosition.y);
        PlayerPrefs.SetFloat("posR", this.gameObject.transform.localEulerAngles.z);
        PlayerPrefs.SetFloat("R", R);
    }

    /// <summary>
    /// 获取保存信息
    /// </summary>
    private void getSave()
    {
        // A stored "dot" equal to the default "0" means nothing was saved, and the circle keeps
        // the dots init built.
        if (!PlayerPrefs.GetString("dot", "0").Equals("0"))
        {
            string dot = PlayerPrefs.GetString("dot", "dot1");
            // The size comes from the int key "r", default 40. A value of 32 maps to 24, as in
            // init's stand rule.
            float num = PlayerPrefs.GetInt("r", 40);
            if (num.Equals(32f))
            {
                num = 24f;
            }
            this.GetComponent<tk2dSprite>().SetSprite(PlayerPrefs.GetInt("r", 40).ToString());
            // R comes from the save rather than the size table, so the spiral below stops where
            // the saved circle's did.
            R = PlayerPrefs.GetFloat("R", 0.8f);
            if (dotArray.Count > 0)
            {
                for (int i = 0; i <= dotArray.Count - 1; i++)
                {
                    Destroy(dotArray[i]);
                }
                dotArray.Clear();
            }
            GameObject go = null;
            float angle = 0f;
            float r = 0f;
            // This is the same spiral as init, so dot names line up with the saved name. The dot
            // whose name matches becomes current instead of the last dot.
            for (int i = 0; ; i++)
            {
                r += 0.07f;
                if (num >= 52f)
                {
                    if (r >= (R - 0.5f))
                        break;
                }
                else if (num == 24f)
                {
                    if (r >= (R - 0.35f))
                        break;
                }
                else
                {
                    if (r >= (R - 0.4f))
                        break;
                }
                angle += 45f;
                float x = r * Mathf.Cos(angle * Mathf.PI / 180);
                float y = r * Mathf.Sin(angle * Mathf.PI / 180);
                Vector2 pos = new Vector2(x, y);
                if (dotArray.Count >= 1)
                {
                    if (Vector3.Distance(pos, dotArray[dotArray.Count - 1].transform.localPosition) <= 0.15f)
                    {
                        continue;
                    }
                }
                go = GameObject.Instantiate(dotInstantiate) as GameObject;
                dotArray.Add(go);
                go.transform.parent = this.transform;
                go.transform.localPosition = pos;
                go.name = "dot" + (i + 1).ToString();
                go.GetComponent<BoxCollider>().enabled = false;
                go.transform.Find("color").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
                if (dot.Equals(go.name))
                {
                    currentDot = go;
                }
            }
            currentDot.transform.Find("color").GetComponent<tk2dSprite>().color = penColor;
            this.gameObject.GetComponent<tk2dSprite>().refleshMeshCollider();
            // panel_control is told about the restored dot, just as Start does for init's dot.
            panel_control.SendMessage("onChangeDot", currentDot);
        }
    }

    /// <summary>
    /// 整体移入效果
    /// </summary>
    private void inCome()
    {
        // Puts the circle at local x 6.4 and slides it back to its original x over 0.5 s.
        float posX = this.transform.localPosition.x;
        this.transform.localPosition = new Vector3(6.4f, this.transform.localPosition.y, this.transform.localPosition.z);
        this.transform.DOLocalMoveX(posX, 0.5f).OnComplete(() =>
        {
        });
    }
}
