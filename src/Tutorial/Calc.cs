/*
 * Interface with a single integer add, marked for Lua-to-C# access with GenFlag.No.
 */
namespace Tutorial
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public interface Calc {
        int add(int a, int b);
    }
}
