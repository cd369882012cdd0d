/*
 * Delegates that convert or check a Lua stack value at an index.
 */
using System;

namespace XLua
{
    using System;
	
	public delegate object ObjectCast(System.IntPtr L, int idx, object target);

	
	public delegate bool ObjectCheck(System.IntPtr L, int idx);
}
