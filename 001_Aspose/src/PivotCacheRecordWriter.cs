/*
 * Writes a pivot cache's records list into an archive entry: record 193 with the row count, then
 * for each row a 0x0022 record followed by one serialized value per cell, then record 194. Nothing
 * is written when the workbook check returns true or the list is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;

internal sealed class PivotCacheRecordWriter : RecordWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Aspose.Cells.Pivot.PivotCache cache;
    internal PivotCacheRecordWriter(Aspose.Cells.Pivot.PivotCache cache)
    {
        this.cache = cache;
    }

    internal override void WriteContent(ArchiveEntryStream stream)
    {
        if (cache.cgic.cgjn.cjet().cisg.aocx()) return;
        if (cache.cgig == null) return;
        List<Operand2[]> datas = cache.cgig;
        if (datas.Count == 0) return;
        StreamHelper.CreateEntry(tvg, stream);
        RecordBase.syi(193, datas.Count, 4, stream);
        foreach (Operand2[] rows in datas)
        {
            RecordBase rocc = new RecordBase(0x0022);
            rocc.syi(stream);
            for (int j = 0; j < rows.Length; j++)
            {
                // Each value is serialized with the workbook's Date1904 setting, so date values
                // follow the workbook's date base.
                var ss = ValueArraySerializer.Create(rows[j], cache.cgic.cgjn.cjet().Settings.Date1904);
                ss.syi(stream);
            }

        }
        RecordBase.syi(194, stream);


    }

}
