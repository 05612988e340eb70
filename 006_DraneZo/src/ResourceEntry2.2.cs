/*
 * Builds font data from gqpl(), sized by gqua().Length, then writes the base content followed by
 * that data. The attribute override reads fontData, which is null until WriteContent runs.
 */
using DraneZo;

sealed class ResourceEntry2 : NamedElement2 
{
    private EmbeddedFontData fontData;

    public override void WriteContent (AttributeWriter writer)
    {
        fontData = new EmbeddedFontData(gqpl());
        fontData.bzsj(gqua().Length);
        base.WriteContent(writer);
        fontData.WriteContent(writer);
    }

    internal override void __nd8dcb6e2fef8d83e92e32add (AttributeWriter writer)
    {
        writer.fjjo(StringTable5.Lookup(-845090472), fontData.gqpn());
    }

    internal override string __n6af469e4acdab905917ba93d() 
    {
        return StringTable5.Lookup(-845090455);
    }
}
