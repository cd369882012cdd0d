/*
 * Declares delegates, an interface, an enum and a struct marked with XLua attributes for test
 * calls between C# and Lua covering ints, decimals, vectors, enums, custom structs and arrays.
 */
using System;

/// <summary>
/// C#端 生成的delegate需要增加[XLua::CSharpCallLua] attribute
/// </summary>

namespace XLuaTest
{
    using XLua;

    [CSharpCallLua]
    public delegate int IntParam(int p);

    [CSharpCallLua]
    public delegate decimal DecimalParam(decimal p);

    [CSharpCallLua]
    public delegate UnityEngine.Vector3 Vector3Param(UnityEngine.Vector3 p);

    //自定义enum需要添加这个Attribute
    [LuaCallCSharp(GenFlag.No)]
    public enum MyEnum
    {
        E1,
        E2
    };

    [CSharpCallLua]
    public delegate MyEnum EnumParam(MyEnum p);

    //自定义结构声明为struct，则必须添加Attribute LuaCallCSharp;
    [LuaCallCSharp(GenFlag.GCOptimize)]
    public struct Pedding
    {
        /// <summary>
        /// GCOptimize marks this single-byte struct for the generator's GC-optimised path.
        /// </summary>
        public byte c;
    }

    [CSharpCallLua]
    public delegate MyStruct CustomValueTypeParam(MyStruct p);


    [CSharpCallLua]
    public delegate void ArrayAccess(System.Array arr);
    /// <summary>
    /// Lets Lua supply array exchange as an interface implementation rather than a single function
    /// like ArrayAccess.
    /// </summary>
    [CSharpCallLua]
    public interface IExchanger
    {
        void exchange(System.Array arr);
    }
}
