/*
 * Describes a non-inherited property whose five allowed values sit in one static registry built on
 * first use, with the first registered value as its default; a separate helper takes square roots
 * of magnitudes.
 */
using System;

internal sealed class ValueDescriptor : DescriptorBase
{
    private static Registry<CssValue> values;

    public override string Label()
    {
        return StringTable.bbaj(1815001838);
    }

    public override NameToken Kind()
    {
        return NameToken.ValueDescriptor;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// This runs before any member first uses the class, so ValueMap never returns an unfilled
    /// registry.
    /// </summary>
    static ValueDescriptor()
    {
        values = new Registry<CssValue>();
        values.eloa(StringTable.bbaj(1815065294), KnownValues.ezno);
        values.eloa(StringTable.bbaj(1815052024), KnownValues.ezvc);
        values.eloa(StringTable.bbaj(1814792766), KnownValues.ezvd);
        values.eloa(StringTable.bbaj(1815063994), KnownValues.eznv);
        values.eloa(StringTable.bbaj(1815053694), KnownValues.ezoc);
    }

    public override CssValue DefaultValue()
    {
        // Same object as the first registered entry.
        return KnownValues.ezno;
    }

    public override Registry<CssValue> ValueMap()
    {
        return values;
    }
}

internal sealed class AbsoluteRootCalculator : IMathFunction
{
    public double Apply(double value)
    {
        // Taking the absolute value first turns -9 into 3 rather than NaN.
        return Math.Sqrt(Math.Abs(value));
    }
}
