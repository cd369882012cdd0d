/*
 * Interface supplying types for GC optimisation and extra property names per type.
 */
using System;
using System.Collections.Generic;

namespace XLua
{
    public interface GCOptimizeConfig
    {
        List<Type> TypeList { get; }
        Dictionary<Type, List<string>> AdditionalProperties { get; }
    }
}
