/// <summary>
/// Read-only CSS value built from a measurement: its short unit type and label are read at
/// construction, the CSSText setter calls ThrowHelper.ThrowError9 instead of storing, and equality
/// compares only the unit type, ignoring the text.
/// </summary>
internal sealed class CssDeclaration : CssValue3
{
    private short unitType;
    private string text;
    public CssDeclaration(IMeasurement measurement) : base(3)
    {
        unitType = measurement.GetInt16();
        text = measurement.GetLabel();
    }
    public override string CSSText
    {
        get
        {
            return text;
        }
        set
        {
            ThrowHelper.ThrowError9();
        }
    }
    protected override bool IsEqualTo(CssValue3 other)
    {
        CssDeclaration declaration = other as CssDeclaration;
        if (declaration == null)
        {
            return false;
        }
        if ((object)this == declaration)
        {
            return true;
        }
        return unitType.Equals(declaration.unitType);
    }
}
