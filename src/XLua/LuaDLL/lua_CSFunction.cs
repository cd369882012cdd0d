/*
 * Delegate for a C# function callable from Lua, taking the Lua state pointer.
 */
using System;

namespace XLua.LuaDLL
{
    using System;
	
	public delegate int lua_CSFunction(System.IntPtr L);
}
