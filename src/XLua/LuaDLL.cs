/*
 * Mirrors the Lua C API's value type tags, garbage-collector options and thread status codes as C#
 * enums.
 */
namespace XLua
{
    public enum LuaTypes
    {
        /// <summary>
        /// LUA_TNONE is the tag for a stack index with no value, distinct from nil.
        /// </summary>
        LUA_TNONE          = -1,
		LUA_TNIL           = 0,
		LUA_TBOOLEAN       = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER        = 3,
		LUA_TSTRING        = 4,
		LUA_TTABLE         = 5,
		LUA_TFUNCTION      = 6,
		LUA_TUSERDATA      = 7,
		LUA_TTHREAD        = 8
    }

    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2,
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
        LUA_GCSETPAUSE = 6,
        LUA_GCSETSTEPMUL = 7,
    }

    public enum LuaThreadStatus
    {
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
        /// <summary>
        /// Only this member is negative, keeping it apart from the status codes 0 to 5.
        /// </summary>
        LUA_RESUME_ERROR = -1,
    }
}
