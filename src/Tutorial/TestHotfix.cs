/*
 * Declares a sample struct and enum exposed to Lua, plus a delegate through which C# calls Lua
 * with out and ref parameters.
 */
using UnityEngine;
using XLua;

namespace Tutorial
{
    public struct Param1
    {
        public int x;
        public string y;
    }

    [LuaCallCSharp(GenFlag.No)]
    public enum TestEnum
    {
        E1,
        E2
    }
}

[CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
