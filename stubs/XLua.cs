// Stand-in for the xLua plug-in's attributes and LuaTable, and the example types of its tutorials
// that the game's files name (HotfixCalc, StructTest, XLuaTest.MyStruct), as empty declarations.
// No Lua runs: nothing in the game starts one.
using System;

namespace XLua
{
	public class LuaCallCSharpAttribute : Attribute
	{
		public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { }
	}
	public class CSharpCallLuaAttribute : Attribute { }
	public class HotfixDelegateAttribute : Attribute { }
	public class LuaTable { }
}

namespace XLuaTest
{
	public struct MyStruct { }
}

public class HotfixCalc { }

public struct StructTest { }
