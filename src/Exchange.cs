/*
 * Static values visible to every script; PanelControl reads SaveSprite at startup to choose its
 * background.
 */
using UnityEngine;

public class Exchange {


	public static GameObject visibleGO;

	public static string all2ToB = string.Empty;

	public static int bgSound = 1;
	public static int effectSound = 1;

	public static bool isPlayMovie = false;
	
	public static Sprite SaveSprite = null;
	
	
}
