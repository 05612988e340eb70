/*
 * Reads slicer definitions from a binary record stream for one sheet element and registers them on
 * its worksheet. ProcessRecords walks records until the 1116 terminator, skipping unknown records
 * by their length and handing each 1083 record to ReadSlicer. ReadSlicer decodes a flag byte, four
 * integers and several length-prefixed strings into a new Slicer. ProcessRecords stores the
 * stream, element, worksheet and name in fields, so ReadSlicer works only when run from within it.
 */
using System;
using Aspose.Cells;

internal sealed class SlicerRecordReader
{
    [FieldFlag]
    private ConnectionSource connection;

    [FieldFlag]
    private Workbook workbook;

    [FieldFlag]
    private WorkbookLoadContext loadContext;

    [FieldFlag]
    private RecordStream reader;

    private string relationshipId;

    private string slicerName;

    private int recordType;

    private byte[] recordData;

    private int recordLength;

    [FieldFlag]
    private SheetContext3 ownerElement;

    [FieldFlag]
    private SheetContext3 currentElement;

    [FieldFlag]
    private Worksheet worksheet;

    internal SlicerRecordReader(ConnectionSource dataWriter, SheetContext3 shapeElement)
    {
        connection = dataWriter;
        workbook = connection.bjvc;
        loadContext = connection.bjvd;
        ownerElement = shapeElement;
    }

    internal void ProcessRecords(SheetContext3 element, RecordStream varLenReader, string rId, string name)
    {
        // When workbook.cisg.aocx() is true, nothing is read and the stream position is left
        // untouched.
        if (workbook.cisg.aocx())
        {
            return;
        }

        reader = varLenReader;
        currentElement = element;
        worksheet = element.mac;
        relationshipId = rId;
        slicerName = name;
        while (true)
        {
            recordType = reader.ReadByte();
            int code = recordType;
            // A 1083 record goes to ReadSlicer without a length being read here. A 1116 record
            // ends the loop after one more byte. Any other type has its Int32 length read and that
            // many bytes skipped.
            if (code != 1083)
            {
                if (code == 1116)
                {
                    reader.Skip(1);
                    return;
                }
            }
            else
            {
                ReadSlicer();
                continue;
            }

            recordLength = reader.ReadInt();
            reader.Skip(recordLength);
        }
    }

    private void ReadSlicer()
    {
        Aspose.Cells.Slicers.Slicer slicer = new Aspose.Cells.Slicers.Slicer(currentElement.mac.cjay(), null);
        if (slicerName != null)
        {
            slicer.chux = slicerName;
        }

        recordData = reader.ReadRemaining();
        // Flag bits: 1 sets chvc, 2 marks a caption string, 4 marks an extra string, and 8 sets
        // chvd. For example, 0x05 gives chvc true, no caption, an extra string and chvd false.
        byte b = recordData[0];
        slicer.chvc = (b & 1) != 0;
        bool hasCaption = (b & 2) != 0;
        bool hasExtra = (b & 4) != 0;
        slicer.chvd = (b & 8) != 0;
        // Four Int32 values at offsets 1, 5, 9 and 13 follow the flag byte in the machine's byte
        // order. The record therefore needs at least 17 bytes before the strings, or BitConverter
        // throws.
        slicer.chva = BitConverter.ToInt32(recordData, 1);
        slicer.chvb = BitConverter.ToInt32(recordData, 5);
        slicer.chvk = BitConverter.ToInt32(recordData, 9);
        slicer.chve = BitConverter.ToInt32(recordData, 13);
        int offset = 17;
        // The strings are read in a fixed order, each one advancing offset: source name, sheet
        // key, then the caption and the extra string only when their flags are set.
        string sourceName = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        string sheetKey = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        slicer.chuy = sourceName;
        slicer.chvm = workbook.Worksheets.cjfw()[sheetKey];
        if (hasCaption)
        {
            slicer.Caption = BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset);
        }

        if (hasExtra)
        {
            slicer.chvo(BinaryRecordCodec.ReadLengthPrefixedString(recordData, ref offset));
        }

        // A slicer whose sheet-key lookup left chvm null is decoded but not added to the
        // collection.
        if (slicer.chvm != null)
        {
            currentElement.mac.ciyt.chxk(slicer);
        }
    }
}
