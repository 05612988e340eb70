/*
 * Registers four read-only properties for the ConstantFunctions type and answers constant lookups
 * with fixed numbers. ResolveConstant compares the requested name against four looked-up strings
 * in turn and returns 3, 2, 1 or 4 for the first match.
 */
using System;

internal sealed class ConstantFunctions2 : ConstantMapperBase
{
    private static readonly Type targetType;

    static ConstantFunctions2()
    {
        targetType = typeof(ConstantFunctions);
    }

    public override void RegisterMappings()
    {
        BindProperty(StringTable.Lookup(-1427299180), Arity.ReadOnly);
        BindProperty(StringTable.Lookup(-1427137583), Arity.ReadOnly);
        BindProperty(StringTable.Lookup(-1427645011), Arity.ReadOnly);
        BindProperty(StringTable.Lookup(-1427644973), Arity.ReadOnly);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
    {
        return targetType;
    }

    protected override CallResult ResolveConstant(string name, CallResult target, CallResult[] args)
    {
        if (name == StringTable.Lookup(-1427644992))
        {
            return CreateNumber(3d);
        }
        if (name == StringTable.Lookup(-1427644943))
        {
            return CreateNumber(2d);
        }
        if (name == StringTable.Lookup(-1427644958))
        {
            return CreateNumber(1d);
        }
        if (name == StringTable.Lookup(-1427644900))
        {
            return CreateNumber(4d);
        }
        // Any name that matches none of the four, including a registered one, yields 0 rather than
        // an error.
        return CreateNumber(0d);
    }
}
