/*
 * Shared singleton that staggers button animation start times by a fixed 0.1 step per item.
 */
using UnityEngine;

public class ButtonAnimationSys {
    private static ButtonAnimationSys ba=new ButtonAnimationSys();
    private float animationDistance=0.1f;
    public ButtonAnimationSys() {
    }
    public static ButtonAnimationSys getInstance() {
        return ba;
    }
    public float AnimationDistance{
        get{return animationDistance;}
    }
    /// <summary>
    /// Item 1 starts at initTime; with initTime 0.5, item 3 starts at 0.5 + 2 × 0.1 = 0.7.
    /// </summary>
    public float getTime(float initTime=0,float currentNum=0){
        return initTime + (currentNum - 1) * AnimationDistance;
    }
}
