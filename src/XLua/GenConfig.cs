/*
 * Interface listing types for Lua-to-C# and C#-to-Lua generation, plus a blacklist of string
 * lists.
 */
using System;
using System.Collections.Generic;

namespace XLua
{
    public interface GenConfig
    {
        List<Type> LuaCallCSharp { get; }
        List<Type> CSharpCallLua { get; }
        List<List<string>> BlackList { get; }
    }
}
