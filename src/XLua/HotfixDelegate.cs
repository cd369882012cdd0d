#if NOT_GEN_DELEGATBRIDGE_FOR_LUA
#else
namespace XLua
{
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate0(object p0);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate1(object p0, int p1, int p2);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate10(LuaTable p0, object p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate11(LuaTable p0, object p1, int p2);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate12(LuaTable p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate13(int p0, int p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate14(object p0, int p1, int p2);
    [HotfixDelegate]
    public delegate LuaTable __Gen_Hotfix_Delegate15(object p0);
    [HotfixDelegate]
    public delegate LuaTable __Gen_Hotfix_Delegate16(object p0, int p1, int p2);
    [HotfixDelegate]
    public delegate UnityEngine.Vector3 __Gen_Hotfix_Delegate2(object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate3(object p0, int p1, out double p2, ref string p3);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate4(object p0, int p1, out double p2, ref string p3, object p4);
    [HotfixDelegate]
    public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate5(StructTest p0, int p1, object p2);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate6(StructTest p0, object p1);
    [HotfixDelegate]
    public delegate int __Gen_Hotfix_Delegate7(LuaTable p0);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate8(LuaTable p0, int p1);
    [HotfixDelegate]
    public delegate void __Gen_Hotfix_Delegate9(LuaTable p0, object p1);
}
#endif
