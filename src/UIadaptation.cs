/*
 * Static helpers that measure the screen against a 960×640 design size and against 16:9 and 4:3
 * aspect ratios to get UI scale factors.
 */
using UnityEngine;

public class UIadaptation {
    public static float adW = 90f;//菱形fdt宽度
    public static float waveW = 134f;//裂纹fdt宽度

    #region 获取界面的缩放倍数
    /// <summary>
    /// 获取返回屏幕的XY轴缩放倍数
    /// </summary>
    /// <returns>缩放倍数</returns>
    /// 
    public static Vector2 getXY()
    {
        float x = 960;
        float y = 640;
        // a and b compare width/height with 960/640 by cross-multiplying, so a >= b means the
        // screen is at least 3:2 wide.
        float a = y * Screen.width;
        float b = x * Screen.height;
        if (a.Equals(b))
            return new Vector2(1, 1);
        float x0, y0;
        // Wider screens keep x at 1 and shrink y: 1920×1080 gives a=1228800, b=1036800,
        // y0=0.84375.
        if (a >= b)
        {
            x0 = 1;
            y0 = b/a;
        }
        else {
            y0 =1;
            x0 = a/b;
        }
        return new Vector2(x0, y0);
    }

    /// <summary>
    /// Returns just the factor below 1 from the same comparison as getXY, or 1 for an exact 3:2
    /// screen.
    /// </summary>
    public static float getOnly()
    {
        float x = 960f;
        float y = 640f;
        float a = y * Screen.width;
        float b = x * Screen.height;
        float x0, y0;
        if (a >= b)
        {
            x0 = 1;
            y0 = b / a;
            return y0;
        }
        else {
            y0 =1;
            x0 = a/b;
            return x0;
        }
    }

    #endregion
    /// <summary>
    /// 判断是否宽于16：9
    /// </summary>
    public static bool IsScreenAbove16_9 {
        get { 
            // Cross-multiplied in double to avoid division.
            return (double)UnityEngine.Screen.width * 9>(double)UnityEngine.Screen.height * 16;
        }
    }
    /// <summary>
    /// 获取屏幕比率
    /// </summary>
    public static float ScreenRate {
        get {
            return UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
        }
    }
    /// <summary>
    /// 16：9的缩放比例
    /// </summary>
    public static float ScreenScale_Base16_9 {
        get {
            // 1920×1080 gives 1; a 4:3 screen gives 0.75.
            return UnityEngine.Screen.width / (float)UnityEngine.Screen.height / (16f / 9f);
        }
    }
    /// <summary>
    /// 4：3的给缩放比例
    /// </summary>
    public static float ScreenScale_Base4_3 {
        get {
            return UnityEngine.Screen.width / (float)UnityEngine.Screen.height / (4f / 3f);
        }
    }

    /// <summary>
    /// 场景摄像机正交下的坐标原点
    /// </summary>
    public static Vector2 ScreenOrigin {
        get { return new Vector2(12.8f, 7.2f); }
    }
}
