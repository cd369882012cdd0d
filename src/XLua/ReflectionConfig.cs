/*
 * Interface supplying the list of types to be used via reflection.
 */
using System;
using System.Collections.Generic;

namespace XLua
{
    public interface ReflectionConfig
    {
        List<Type> ReflectionUse { get; }
	}
}
