/*
 * Converts between four table strings and byte codes 0 to 3, and builds one DocumentInfo entry per
 * record of a worksheet's Pivot list.
 */
using System;
using System.Collections;

internal sealed class SheetDetails
{
    internal SyncOptions container;
    internal ArrayList entries = new ArrayList();

    public SheetDetails()
    {
    }

    /// <summary>
    /// A null or unrecognized string maps to 3, as does the string for 3 itself. The result always
    /// lies in 0 to 3.
    /// </summary>
    internal static byte ParseCode(string value)
    {
        string str;
        if ((str = value) == null)
        {
            return 3;
        }
        if (!(str == StringTable2.fmp(1901558601)))
        {
            if (str == StringTable2.fmp(1901558648))
            {
                return 0;
            }
            if (str == StringTable2.fmp(1901558634))
            {
                return 3;
            }
            if (str == StringTable2.fmp(1901558552))
            {
                return 1;
            }
            return 3;
        }
        return 2;
    }

    /// <summary>
    /// Inverse of ParseCode; any byte other than 0, 1 or 2 gives the string for 3, so values
    /// round-trip.
    /// </summary>
    internal static string FormatCode(byte data)
    {
        byte num = data;
        switch (num)
        {
            case 0:
                return StringTable2.fmp(1901558648);

            case 1:
                return StringTable2.fmp(1901558552);

            case 2:
                return StringTable2.fmp(1901558601);
        }
        return StringTable2.fmp(1901558634);
    }

    internal static SheetDetails FromRecordSet(Worksheet2 stubInfo)
    {
        SheetDetails details = new SheetDetails();
        // A null or empty Pivot list leaves entries as the empty list created by the field
        // initializer.
        if ((stubInfo.Pivot() != null) && (stubInfo.Pivot().Count != 0))
        {
            details.entries = new ArrayList();
            for (int i = 0; i < stubInfo.Pivot().Count; i++)
            {
                RecordInfo information = (RecordInfo) stubInfo.Pivot()[i];
                DocumentInfo entry = new DocumentInfo();
                details.entries.Add(entry);
                // Each entry takes its key from the record's row count and start column, and its
                // index from the end column. fkk comes from all of the record's items, and
                // defaultLabel is the text form of its level.
                entry.key = DateConverter.ewy(information.GetRowCount(), information.GetStartColumn());
                entry.index = information.GetEndColumn();
                entry.fkk = NumberFormatter.eex(information.GetItems(), 0, information.GetItems().Count);
                entry.defaultLabel = FormatCode(information.GetLevel());
            }
        }
        return details;
    }
}
