/*
 * Exposes the device's single vibration call as a static method for Lua.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class Vibrate
{

	//震动一次
    [LuaCallCSharp(GenFlag.No)]
	public static void VibrateFunc()
	{
		Handheld.Vibrate();
	}
}
