/// <summary>
/// Defines an inherited keyword property. Its four accepted keywords are registered once in a
/// static wxk table shared by all instances, and cvnk, the first registered entry, is the default;
/// it overrides no resolution step of its own.
/// </summary>
internal sealed class BorderStyleProperty : vlg
{
    private static wxk<CssValue> values;

    static BorderStyleProperty()
    {
        BorderStyleProperty.values = new wxk<CssValue>();
        BorderStyleProperty.values.btyh(StringDecoder.cnxq(-1297807824), khu.khv.cvnk);
        BorderStyleProperty.values.btyh(StringDecoder.cnxq(-1297745641), khu.khv.cvnl);
        BorderStyleProperty.values.btyh(StringDecoder.cnxq(-1298009078), khu.khv.cvnm);
        BorderStyleProperty.values.btyh(StringDecoder.cnxq(-1297768326), khu.khv.cvgr);
    }

    public override string Name()
    {
        return StringDecoder.cnxq(-1298042571);
    }

    public override PropertyKey Category()
    {
        return PropertyKey.BorderStyle;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue DefaultValue()
    {
        return khu.khv.cvnk;
    }

    public override wxk<CssValue> Values()
    {
        return BorderStyleProperty.values;
    }
}
