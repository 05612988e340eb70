/*
 * Registers five entry names, each with arity 3. It reports typeof(SourceType), cached in fbtc by
 * the static constructor, as its element type, and returns RootObjectBinder.ObjectType from the
 * other override.
 */
using System;

internal sealed partial class SymbolTable : BaseMemberBinder
{
    static SymbolTable()
    {
        fbtc = typeof(SourceType);
    }

    public override void RegisterEntries()
    {
        eqhv(StringTable.Lookup(-1427997592), (Arity)3);
        eqhv(StringTable.Lookup(-1427438441), (Arity)3);
        eqhv(StringTable.Lookup(-1427997537), (Arity)3);
        eqhv(StringTable.Lookup(-1427503291), (Arity)3);
        eqhv(StringTable.Lookup(-1427998415), (Arity)3);
    }

    public override Type ElementType()
    {
        return fbtc;
    }

    protected override Type __ncde1e7ed4ae3028d1e50012b()
    {
        return RootObjectBinder.ObjectType;
    }
}
