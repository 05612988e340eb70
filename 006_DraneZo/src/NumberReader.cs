/// <summary>
/// A non-inherited length property whose initial value comes from ValueCatalog.Palette.
/// ComputeValue reads the number with GetSingle and maps token kind 23 to unit 2, kind 31 to unit
/// 14 and kind 32 to unit 15. Any other kind throws.
/// </summary>
internal sealed class NumberReader : PropertyHandlerBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580658603);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Length;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        short c = a.GetInt16();
        if (c != 23)
        {
            switch (c)
            {
                case 31:
                    return new CssLength3(a.GetSingle(), 14);
                case 32:
                    return new CssLength3(a.GetSingle(), 15);
                default:
                    throw CharUtils.InvalidValue(a.GetInt16());
            }
        }

        return new CssLength3(a.GetSingle(), 2);
    }
}
