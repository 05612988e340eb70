/*
 * Dictionary from Type to RequestContext3; Clone passes this map to another constructor.
 */
using System;
using System.Collections.Generic;

internal sealed partial class TypeConverterMap : Dictionary<Type, RequestContext3>
{
    public TypeConverterMap Clone()
    {
        return new TypeConverterMap(this);
    }
}
