/*
 * Flags for code generation options and for hotfix statefulness.
 */
namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        GCOptimize = 1,
    }

    public enum HotfixFlag
    {
        Stateless = 0,
        Stateful = 1,
    }
}
