/// <summary>
/// Converts a Float-kind value, with the converter reported as disabled and KnownCodes.brsd as its
/// default. A static table, filled once, maps three looked-up strings to codes, and Table returns
/// it. Resolve first reads a value tied to Position and returns brpt when that value is brqy or
/// brux; otherwise the base class resolves the value.
/// </summary>
internal sealed class ConversionRule : ValueConverterBase
{
    private static ValueMap<ResultCode> values;

    static ConversionRule()
    {
        // One table is shared by every instance, and Table hands out that same object.
        values = new ValueMap<ResultCode>();
        values.gviu(StringTable.bcuv(515993467), KnownCodes.brsc);
        values.gviu(StringTable.bcuv(515993408), KnownCodes.brsd);
        values.gviu(StringTable.bcuv(515993427), KnownCodes.brse);
    }

    public override string DisplayName
    {
        get { return StringTable.bcuv(516198312); }
    }

    public override ElementKind Kind
    {
        get { return ElementKind.Float; }
    }

    public override bool IsEnabled
    {
        get { return false; }
    }

    public override ResultCode DefaultValue()
    {
        return KnownCodes.brsd;
    }

    public override ValueMap<ResultCode> Table()
    {
        return values;
    }

    public override ResultCode Resolve(CodeEntry entry, GroupContext context, PseudoElementKind pseudoElement, StyleDeclaration declaration, ResultCode value, int index)
    {
        // The related code comes from cjim, given the entry, the pseudo-element and cjih's result
        // for ElementKind.Position.
        ResultCode related = context.cjim(entry, pseudoElement, context.cjih(ElementKind.Position));

        if (KnownCodes.brqy == related || KnownCodes.brux == related)
        {
            return KnownCodes.brpt;
        }

        // The declared value and index only reach the base class on this path.
        return base.Resolve(entry, context, pseudoElement, declaration, value, index);
    }
}
