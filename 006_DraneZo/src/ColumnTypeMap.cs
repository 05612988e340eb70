/*
 * Registers four column names, each mapped to cii.String. It reports khb as its data type and
 * fbt.bidp through the protected type hook.
 */
using System;

internal sealed partial class ColumnTypeMap : axb
{
    static ColumnTypeMap()
    {
        ejul = typeof(khb);
    }

    public override void RegisterMappings()
    {
        // Every registered name maps to cii.String, so none of these columns gets a typed
        // conversion.
        flxn(StringPool.cnru(237353895), cii.String);
        flxn(StringPool.cnru(237211097), cii.String);
        flxn(StringPool.cnru(237857484), cii.String);
        flxn(StringPool.cnru(237340081), cii.String);
    }

    public override Type GetDataType()
    {
        return ejul;
    }

    protected override Type __necd6d414142a63320ba4f6ab()
    {
        return fbt.bidp;
    }
}
