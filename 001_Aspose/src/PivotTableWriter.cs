/*
 * Serializes a PivotTable as a sequence of binary records through a BinaryStreamWriter, in the
 * order fixed by WritePivotTable. A header comes first. Then come the base fields with their items
 * and subtotal entries, the row, column, page and data field lists, the two axes, the formats, and
 * the cache and connection data, with the extended records last. Raw records stored on the table
 * are replayed where present, and WriteExtendedRecords regenerates some stored records from the
 * table's current state. The only instance state is the table given to the constructor.
 */
using System;
using System.Collections;

internal sealed class PivotTableWriter
{
    private Aspose.Cells.Pivot.PivotTable pivotTable;

    internal PivotTableWriter(Aspose.Cells.Pivot.PivotTable pivotTable)
    {
        this.pivotTable = pivotTable;
    }

    private void WriteRawRecords(ArrayList records, BinaryStreamWriter writer)
    {
        foreach (byte[] record in records)
        {
            writer.WriteBytes(record);
        }
    }

    /// <summary>
    /// Nothing is written when cgpe is null or its cgji() is true; otherwise the records follow in
    /// the order of the calls below.
    /// </summary>
    internal void WritePivotTable(BinaryStreamWriter writer)
    {
        if (pivotTable.cgpe == null || pivotTable.cgpe.cgji())
        {
            return;
        }
        new PivotTableHeaderWriter(pivotTable).Serialize(writer);
        WriteFieldItems(writer);
        WriteFieldCollections(writer);

        // One writer is loaded with cgpm and serialized, then reloaded with cgpn and serialized
        // again, which gives two axis records.
        PivotAxisWriter axisWriter = new PivotAxisWriter();
        axisWriter.btwc(pivotTable.cgpm);
        axisWriter.Serialize(writer);
        axisWriter.btwc(pivotTable.cgpn);
        axisWriter.Serialize(writer);

        new PivotTableRecord(pivotTable).Serialize(writer);
        if (pivotTable.cgpd.ayif != null)
        {
            WriteRawRecords(pivotTable.cgpd.ayif, writer);
        }

        // A format is skipped only when cgsh is Data and cgsi is -1 together. Any other format
        // writes a header record, its area records, one filter record per filter (followed by a
        // ShortArrayRecord only when cghl.lxt() is positive) and finally the body.
        for (int formatIndex = 0; formatIndex < pivotTable.cgqi.Count; formatIndex++)
        {
            Aspose.Cells.Pivot.PivotTableFormat format = pivotTable.cgqi[formatIndex];
            if (format.cgsh != PivotAxisType.Data || format.cgsi != -1)
            {
                PivotFormatRecord2 formatRecord = new PivotFormatRecord2(format);
                PivotFormatRecord3 formatBody = new PivotFormatRecord3(format);
                // The body's size goes into the header before anything is written, because the
                // body itself is serialized only after the area and filter records.
                formatRecord.WriteShort(formatBody.GetSize());
                formatRecord.Serialize(writer);

                Aspose.Cells.Pivot.PivotArea area = format.cgsj;
                new PivotAreaListWriter(area).Serialize(writer);
                for (int filterIndex = 0; filterIndex < area.cggs.Count; filterIndex++)
                {
                    Aspose.Cells.Pivot.PivotAreaFilter filter = area.cggs[filterIndex];
                    new PivotAreaFilterRecord(filter, pivotTable.ValuesField).Serialize(writer);
                    if (filter.cghl.lxt() > 0)
                    {
                        new ShortArrayRecord(filter.cghl).Serialize(writer);
                    }
                }
                formatBody.Serialize(writer);
            }
        }

        PivotCacheWriter4 cacheWriter = new PivotCacheWriter4();
        cacheWriter.bykz(pivotTable);
        cacheWriter.Serialize(writer);

        // Stored cgqd records take precedence. A connection record is generated only when there
        // are none, cgpe.cgjf() is true, and the first connection has cfan 5 and a non-null
        // ConnectionString. The cast throws InvalidCastException if a connection with cfan 5 is
        // not a DBConnection.
        if (pivotTable.cgqd != null)
        {
            WriteRawRecords(pivotTable.cgqd, writer);
        }
        else if (pivotTable.cgpe != null && pivotTable.cgpe.cgjf())
        {
            Aspose.Cells.ExternalConnections.ExternalConnection[] connections = pivotTable.GetSourceDataConnections();
            if (connections != null && connections.Length != 0 && connections[0] != null)
            {
                Aspose.Cells.ExternalConnections.ExternalConnection connection = connections[0];
                if (connection.cfan == 5 && ((Aspose.Cells.ExternalConnections.DBConnection)connection).ConnectionString != null)
                {
                    BinaryRecordWriter recordWriter = new BinaryRecordWriter(writer, 8224);
                    ExternalConnectionWriter.WriteConnectionRecord(recordWriter, connection);
                    ExternalConnectionWriter.WriteDbConnectionString(recordWriter, connection, 255);
                }
            }
        }

        new PivotAutoFormatRecord(pivotTable.cgpd).Serialize(writer);
        WriteExtendedRecords(writer);
    }

    /// <summary>
    /// When cgqf holds stored records, they are replayed in order and dispatched on their first two
    /// bytes. (0, 30), (0, 2) and (0, 25) are regenerated from the table by WriteRecordByType. A
    /// (23, 25) record is rewritten with the current flags of the field named by the latest (23, 0)
    /// record. Everything else is copied raw. With no stored records, a header, the per-field flag
    /// records and a tail are generated instead.
    /// </summary>
    private void WriteExtendedRecords(BinaryStreamWriter writer)
    {
        if (pivotTable.cgqf.Count > 0)
        {
            Aspose.Cells.Pivot.PivotField currentField = null;
            for (int index = 0; index < pivotTable.cgqf.Count; index++)
            {
                byte[] record = pivotTable.cgqf[index];
                // Each stored record needs at least two bytes for this dispatch; a shorter array
                // throws IndexOutOfRangeException.
                if (record[0] == 0)
                {
                    if (record[1] == 30)
                    {
                        PivotRecordWriter.WriteRecordByType(writer, 0, 30, pivotTable, null);
                    }
                    else if (record[1] == 2)
                    {
                        PivotRecordWriter.WriteRecordByType(writer, 0, 2, pivotTable, null);
                    }
                    else if (record[1] == 25)
                    {
                        PivotRecordWriter.WriteRecordByType(writer, 0, 25, pivotTable, null);
                    }
                    else
                    {
                        PivotRecordWriter.WriteRawRecord(writer, pivotTable.cgqf[index]);
                    }
                }
                else if (record[0] == 23)
                {
                    if (record[1] == 0)
                    {
                        // The Int16 at byte 8 must be positive for a name to be decoded and looked
                        // up; otherwise currentField keeps its previous value. Either way the
                        // record itself is copied raw.
                        int nameOffset = 8;
                        if (BitConverter.ToInt16(record, nameOffset) > 0)
                        {
                            int[] offsets = new int[] { nameOffset };
                            string name = StringCodec.acgy(record, offsets);
                            currentField = pivotTable.BaseFields[name];
                        }
                        PivotRecordWriter.WriteRawRecord(writer, pivotTable.cgqf[index]);
                    }
                    else if (record[1] == 25 && currentField != null)
                    {
                        int flags = GetFieldFlags(currentField);
                        PivotRecordWriter.WriteIntRecord(writer, 23, 25, flags);
                    }
                    else
                    {
                        PivotRecordWriter.WriteRawRecord(writer, pivotTable.cgqf[index]);
                    }
                }
                else
                {
                    PivotRecordWriter.WriteRawRecord(writer, pivotTable.cgqf[index]);
                }
            }
            return;
        }
        PivotRecordWriter.WritePivotTableHeader(writer, pivotTable);
        WriteFieldFlagRecords(writer);
        PivotRecordWriter.WritePivotTableTail(writer, pivotTable);
    }

    /// <summary>
    /// Bit 8 marks compact form, 16 is set when SortSetting.cgmn() is true, and 32 when new items
    /// are excluded from the filter. A compact field that excludes new items gives 40, and 0 means
    /// WriteFieldFlagRecords writes nothing for the field.
    /// </summary>
    private static int GetFieldFlags(Aspose.Cells.Pivot.PivotField field)
    {
        int flags = 0;
        if (field.ShowInCompactForm)
        {
            flags |= 8;
        }
        if (field.SortSetting.cgmn())
        {
            flags |= 16;
        }
        if (!field.IsIncludeNewItemsInFilter)
        {
            flags |= 32;
        }
        return flags;
    }

    /// <summary>
    /// Each field with nonzero flags gets three records in a row: its name (23, 0), its flags (23,
    /// 25) and a closing (23, 255) holding 0; the (23, 25) form is the one WriteExtendedRecords
    /// rewrites.
    /// </summary>
    private void WriteFieldFlagRecords(BinaryStreamWriter writer)
    {
        for (int index = 0; index < pivotTable.BaseFields.Count; index++)
        {
            Aspose.Cells.Pivot.PivotField field = pivotTable.BaseFields[index];
            int flags = GetFieldFlags(field);
            if (flags != 0)
            {
                PivotRecordWriter.WriteStringRecord(writer, 23, 0, field.Name);
                PivotRecordWriter.WriteIntRecord(writer, 23, 25, flags);
                PivotRecordWriter.WriteIntRecord(writer, 23, 255, 0);
            }
        }
    }

    /// <summary>
    /// For each base field: a field record from cgkl, then its items and subtotal entries when cgkm
    /// has any, then an extension record from the same cgkl.
    /// </summary>
    internal void WriteFieldItems(BinaryStreamWriter writer)
    {
        foreach (Aspose.Cells.Pivot.PivotField field in pivotTable.BaseFields)
        {
            PivotFieldRecord3 fieldRecord = new PivotFieldRecord3();
            fieldRecord.FillPayload(field.cgkl);
            fieldRecord.Serialize(writer);
            if (field.cgkm != null && field.cgkm.Count != 0)
            {
                WriteItems(writer, field.cgkm);
            }
            ObjectRecord2 extensionRecord = new ObjectRecord2();
            extensionRecord.WriteRecord(field.cgkl);
            extensionRecord.Serialize(writer);
        }
    }

    private void WriteItems(BinaryStreamWriter writer, Aspose.Cells.Pivot.PivotItemCollection items)
    {
        // One item writer is reloaded and serialized for each item, then reused for the subtotal
        // entries, whose type codes come from cgkl.aplr.
        PivotItemListWriter itemWriter = new PivotItemListWriter();
        foreach (Aspose.Cells.Pivot.PivotItem item in items)
        {
            itemWriter.qqm(item);
            itemWriter.Serialize(writer);
        }

        Aspose.Cells.Pivot.PivotField field = items.cgol;
        // Automatic subtotals with bit 0 of aplr set produce a single entry of type 1 and nothing
        // more.
        if (field.IsAutoSubtotals && (field.cgkl.aplr & 1) != 0)
        {
            itemWriter.qql((short)1, (short)0, ushort.MaxValue, null);
            itemWriter.Serialize(writer);
            return;
        }
        // GetSubtotals(None) returning true ends the method with no subtotal entries.
        if (field.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.None))
        {
            return;
        }
        ushort subtotalFlags = field.cgkl.aplr;
        // Each set bit from 1 to 13 of aplr adds an entry of type bit + 1, so aplr 6 (bits 1 and
        // 2) gives types 2 and 3; bits 0, 14 and 15 are not read here.
        for (int bit = 1; bit < 14; bit++)
        {
            if ((subtotalFlags >> bit & 1) != 0)
            {
                itemWriter.qql((short)(bit + 1), (short)0, ushort.MaxValue, null);
                itemWriter.Serialize(writer);
            }
        }
    }

    /// <summary>
    /// The row and column lists share one index record object and are each written only when
    /// nonempty; the page fields go into a single record, and each data field gets its own record
    /// from cgkn.
    /// </summary>
    internal void WriteFieldCollections(BinaryStreamWriter writer)
    {
        Aspose.Cells.Pivot.PivotFieldCollection rowFields = pivotTable.cgpi;
        Aspose.Cells.Pivot.PivotFieldCollection columnFields = pivotTable.cgpj;
        Aspose.Cells.Pivot.PivotFieldCollection pageFields = pivotTable.cgpk;
        Aspose.Cells.Pivot.PivotFieldCollection dataFields = pivotTable.cgph;
        int rowCount = rowFields.Count;
        int columnCount = columnFields.Count;

        PivotFieldRecord2 indexRecord = new PivotFieldRecord2();
        if (rowCount != 0)
        {
            indexRecord.WritePivotFieldIndexes(rowFields);
            indexRecord.Serialize(writer);
        }
        if (columnCount != 0)
        {
            indexRecord.WritePivotFieldIndexes(columnFields);
            indexRecord.Serialize(writer);
        }
        if (pageFields.Count != 0)
        {
            PivotFieldRecord pageRecord = new PivotFieldRecord();
            pageRecord.WriteFields(pageFields);
            pageRecord.Serialize(writer);
        }
        if (dataFields.Count != 0)
        {
            ItemEntryEncoder dataRecord = new ItemEntryEncoder();
            for (int index = 0; index < dataFields.Count; index++)
            {
                dataRecord.WriteHeader(dataFields[index].cgkn);
                dataRecord.Serialize(writer);
            }
        }
    }
}
