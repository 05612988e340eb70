/*
 * Provides a fixed label from StringDecoder2 and returns its private row list by reference.
 */
using System;

internal sealed class RowTable : StyledNodeBase
{
    private RecordList<RowInfo> rows;
    public static String Label()
    {
        String result = StringDecoder2.GetString(1580594421);
        return result;
    }

    public RecordList<RowInfo> GetItems()
    {
        var result = rows;
        return result;
    }
}
