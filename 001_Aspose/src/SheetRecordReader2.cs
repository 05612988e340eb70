/*
 * Reads comment records for one sheet from a RecordStream until a 0x275 record. Name records fill
 * a list, and comment records add a comment at the start cell of a cell area. Font-run records are
 * applied to the latest comment, and any other record is skipped by its length.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class SheetRecordReader2 {

    [FieldFlag]
    private ConnectionSource source;

    [FieldFlag]
    private Workbook workbook;

    [FieldFlag]
    private WorkbookLoadContext loadContext;

    [FieldFlag]
    private RecordStream stream;

    private int recordType;

    private byte[] recordData;

    private int recordLength;

    /// <summary>
    /// Names accumulate across ReadRecords calls on the same reader, so indices in comment records
    /// refer to all names read so far.
    /// </summary>
    private ArrayList names;

    [FieldFlag]
    private SheetContext3 sheetContext;

    [FieldFlag]
    private Worksheet worksheet;

    internal SheetRecordReader2(ConnectionSource c) {
        source = c;
        workbook = c.bjvc;
        loadContext = c.bjvd;
        names = new ArrayList();
    }

    internal void ReadRecords(SheetContext3 c, RecordStream e) {
        stream = e;
        sheetContext = c;
        worksheet = c.mac;

        // Font runs attach to the most recent comment; a 0x27d record before any comment is
        // ignored.
        Comment comment = null;
        while (true) {
            recordType = stream.ReadByte();
            switch (recordType) {
                case 0x275: {
                        stream.Skip(1);
                        return;
                    }
                case 0x27b: {
                        recordData = stream.ReadRemaining();
                        int nameIndex = BitConverter.ToInt32(recordData, 0);

                        CellArea area = BinaryRecordCodec.ReadCellArea(recordData, 4);
                        int index = worksheet.ciym.Add(area.StartRow, area.StartColumn);
                        comment = worksheet.ciym[index];
                        // An index outside the list leaves ccwk unset.
                        if (nameIndex < names.Count && nameIndex >= 0) {
                            comment.ccwk = (string)names[nameIndex];
                        }

                        // Only a 36-byte record carries a GUID, in bytes 20-35, and ccwl is set
                        // only if one of those bytes is nonzero.
                        if (recordData.Length == 36) {
                            bool hasGuid = false;
                            for (int m = 20; m < recordData.Length ; ++m) {
                                if (recordData[m] != 0x0) {
                                    hasGuid = true;

                                    break;
                                }
                            }

                            if (hasGuid) {
                                byte[] guidBytes = new byte[16];
                                Array.Copy(recordData, 20, guidBytes, 0, 16);
                                Guid guid = new Guid(guidBytes);
                                comment.ccwl = Base64Helper2.FormatGuidBraced(guid);
                            }
                        }

                        break;
                    }
                case 0x27d: {
                        recordData = stream.ReadRemaining();
                        if (comment != null) {
                            BinaryRecordCodec.ApplyFontRuns(workbook.Worksheets, loadContext.GetLocalNames(), comment.ccwq(), recordData, 0x0);
                        }

                        break;
                    }
                case 0x278: {
                        recordData = stream.ReadRemaining();
                        string s = BinaryRecordCodec.ReadStringAt(recordData, 0x0);

                        // Names are appended in order, so a name's position is the index that
                        // later comment records use.
                        names.Add(s);
                        break;
                    }
                default: {
                        // Other records carry a 4-byte length followed by that many bytes, which
                        // are skipped.
                        recordLength = stream.ReadInt();
                        stream.Skip(recordLength);
                        break;
                    }
            }
        }
    }
}
