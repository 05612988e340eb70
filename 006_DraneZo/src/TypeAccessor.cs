/// <summary>
/// Base for accessors over a range of an element cursor; Create chooses the concrete type from the
/// mode that vhd.fndm reports for that range.
/// </summary>
internal abstract class TypeAccessor : TreeNodeBase.ScopedNode
{
    protected int depth;

    internal static TypeAccessor Create(ejo.ejq kind, ElementCursor cursor)
    {
        // When no range is given, it runs from 0 to cursor.dzax().
        return Create(kind, cursor, 0, cursor.dzax());
    }

    internal static TypeAccessor Create(ejo.ejq kind, ElementCursor cursor, int start, int end)
    {
        vhd.vhf mode = vhd.fndm(cursor, start, end);
        // The default mode selects byc.byd and any other mode selects iqx.iqy; both receive the
        // same cursor and bounds.
        if (mode == default(vhd.vhf))
        {
            return new byc.byd(cursor, start, end);
        }
        return new iqx.iqy(cursor, start, end);
    }

    protected override void OnDetach()
    {
    }

    /// <summary>
    /// Reads the count from azdw() rather than from depth or the range.
    /// </summary>
    internal override int GetCount()
    {
        return azdw().dzax();
    }

    internal override bool __n350304f99ffba97955250610()
    {
        return true;
    }

    internal override int __n6dbfe2f2db0d3cd73f270724(ByteBuffer data)
    {
        return azdw().goyc(data);
    }
}
