/*
 * Writes one worksheet's slicer records into an archive entry: an opening record 0x45B, then for
 * each slicer on that sheet a SlicerRecord followed by record 0x43C, then a closing record 0x45C.
 * Slicers that belong to other sheets are skipped by comparing sheet names.
 */
using System.Diagnostics;
using System.IO;

using Aspose.Cells.Slicers;

internal sealed class SlicerRecordWriter : RecordWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SlicerCollection slicers;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string sheetName;

    internal SlicerRecordWriter(SlicerCollection sls, string sheetName)
    {
        this.slicers = sls;
        this.sheetName = sheetName;
    }

    internal override void WriteSlicerRecords(ArchiveEntryStream stream)
    {
        StreamHelper.CreateEntry(ID_ATTRIBUTE_NAME, stream);
        RecordBase record;
        record = new RecordBase(0x45B);
        record.Write((Stream)stream);
        for (int i = 0, count = slicers.Count; i < count; i++)
        {
            Slicer sl = slicers[i];
            // string != compares ordinally and is case-sensitive.
            if (sl.SheetName != this.sheetName)
                continue;
            SlicerRecord erecord = new SlicerRecord(sl);
            erecord.Write((Stream)stream);

            RecordBase srecord;
            srecord = new RecordBase(0x43C);
            srecord.Write((Stream)stream);
        }
        // The closing record is written even when no slicer matched, so such a sheet gets just the
        // opening and closing pair.
        RecordBase erecordz;
        erecordz = new RecordBase(0x45C);
        erecordz.Write((Stream)stream);
    }
}
