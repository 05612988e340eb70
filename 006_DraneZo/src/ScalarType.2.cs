/// <summary>
/// Describes a primitive scalar column type, reported as ColumnKind.Scalar. Its static constructor
/// fills one shared lookup table with three named CSS values taken from TypeRegistry. The default
/// value is the first of those three.
/// </summary>
internal sealed class ScalarType : OperatorBase
{
    private static LookupTable<CssValue> namedValues;

    static ScalarType()
    {
        namedValues = new LookupTable<CssValue>();
        namedValues.gcwl("", TypeRegistry.CssNamedValues.ezet);
        namedValues.gcwl("", TypeRegistry.CssNamedValues.fahr);
        namedValues.gcwl("", TypeRegistry.CssNamedValues.fahs);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return "";
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ColumnKind Kind()
    {
        return ColumnKind.Scalar;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsPrimitive()
    {
        return true;
    }

    public override CssValue DefaultValue()
    {
        return TypeRegistry.CssNamedValues.ezet;
    }

    public override LookupTable<CssValue> __n58ca3c3a56e736bbed4b438c()
    {
        // Each call hands back the table built once in the static constructor, so it is ready
        // before any instance member runs.
        return namedValues;
    }
}
