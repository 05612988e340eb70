/// <summary>
/// Passes a ComputedStyle when the looked-up CssValue is null, or when, read as an AttributeValue,
/// its PrimitiveType is 3.
/// </summary>
internal sealed class PrimitiveTypeRule : uvl
{
    public PrimitiveTypeRule() : base(StringTable2.eqpa(735010623), StringTable2.eqpa(735010601))
    {
        epko(StringTable2.eqpa(735010010));
    }

    protected override bool ValidateNode(ComputedStyle obj)
    {
        CssValue lang = obj.__nb25b554501b384774dd645f0(StringTable2.eqpa(734849077));
        return lang == null || (lang as AttributeValue).PrimitiveType == 3;
    }
}
