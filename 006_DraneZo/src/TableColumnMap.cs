/*
 * Registers seven column names, each mapped to cii.String. Two of them are also registered by
 * ColumnTypeMap. It reports alb as its data type and fbt.bidp through the protected type hook.
 */
using System;

internal sealed partial class TableColumnMap : axb
{
    static TableColumnMap()
    {
        emos = typeof(alb);
    }

    /// <summary>
    /// As in ColumnTypeMap, every name maps to cii.String. Duplicates are not checked here.
    /// </summary>
    public override void RegisterMappings()
    {
        flxn(StringPool.cnru(237353957), cii.String);
        flxn(StringPool.cnru(237627176), cii.String);
        flxn(StringPool.cnru(237662593), cii.String);
        flxn(StringPool.cnru(237353972), cii.String);
        flxn(StringPool.cnru(237857484), cii.String);
        flxn(StringPool.cnru(237340081), cii.String);
        flxn(StringPool.cnru(237353927), cii.String);
    }

    public override Type GetDataType()
    {
        return emos;
    }

    protected override Type __necd6d414142a63320ba4f6ab()
    {
        return fbt.bidp;
    }
}
