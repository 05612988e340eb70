/*
 * Rebuilds a pivot cache's row records from a binary record stream. Read pulls one record id at a
 * time and dispatches on it. Id 193 creates the cache's record collection, sized to recordCount.
 * Id 33 carries a whole row, which ReadPivotCacheRowRecord decodes field by field. Id 34 starts a
 * row whose items then arrive as separate typed records, filled in by position. The collection,
 * the current record bytes and the reader are fields shared by both methods, so 193 must come
 * before any row record. Id 194 ends reading, and any other id is skipped by its size.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbPivotCacheRecordsReader
    {
        private PivotCache cache;
        private PivotCacheRecordCollection records;
        private int id;
        /// <summary>
        /// Payload of the most recent record; ReadPivotCacheRowRecord overwrites it with the
        /// compact row it decodes.
        /// </summary>
        private byte[] recordData;
        private int length;
        /// <summary>
        /// Captured once at construction; every row array is allocated with this many slots, one
        /// per base field.
        /// </summary>
        private int numberOfBaseFields;
        private XlsbBinaryReader reader;

        internal XlsbPivotCacheRecordsReader(PivotCache pivotcache)
        {
            this.cache = pivotcache;
            this.numberOfBaseFields = cache.NumberOfBaseFields;
        }

        internal void Read(XlsbBinaryReader binaryReader, int recordCount)
        {
            // Position of the next item within the row started by record 34; each accepted value
            // record advances it and record 34 resets it.
            int index = 0;
            this.reader = binaryReader;
            // Current row for the item-per-record form; it stays null until the first 34 record,
            // so value records before that are read and dropped.
            PivotRecordSharedItem[] psis = null;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 194:
                        // Consumes the single byte the reader expects after the 194 id, so the
                        // caller resumes just past this record.
                        reader.Seek(1);
                        return;
                    case 193:
                        recordData = reader.ReadRecordData();
                        // The collection is attached to the cache as well as held here, which lets
                        // the value cases below write through cache._PivotCacheRecords.
                        records = cache._PivotCacheRecords = new PivotCacheRecordCollection(cache, recordCount);
                        records.Init(numberOfBaseFields);
                        break;
                    case 33:
                        ReadPivotCacheRowRecord();
                        break;
                    case 34:
                        recordData = reader.ReadRecordData();
                        index = 0;
                        // The new row joins the collection before its items arrive, and the value
                        // records below fill its slots in order. For example, with three base
                        // fields, a 34 followed by 21, 24 and 20 fills slot 0 with a number, slot
                        // 1 with a string and slot 2 with a blank; a fourth value record would be
                        // read but dropped.
                        psis = new PivotRecordSharedItem[numberOfBaseFields];
                        records.Add(psis);
                        break;
                    case 20:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            cache._PivotCacheRecords.SetBlank(psis, index);
                            index++;
                        }
                        break;
                    case 21:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            // The number is taken from the first eight bytes of the payload.
                            cache._PivotCacheRecords.SetNumber(psis, index, BitConverter.ToDouble(recordData, 0));
                            index++;
                        }
                        break;
                    case 22:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            // Any nonzero first byte counts as true.
                            cache._PivotCacheRecords.SetBoolean(psis, index, recordData[0] != 0);
                            index++;
                        }
                        break;
                    case 23:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            cache._PivotCacheRecords.SetError(psis, index, recordData[0]);
                            index++;
                        }
                        break;
                    case 24:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            // GetString reads through a ref offset, so a local starting at zero is
                            // needed even though only one string is read.
                            int offset = 0;
                            cache._PivotCacheRecords.SetString(psis, index, XlsbHelper.GetString(recordData, ref offset));
                            index++;
                        }
                        break;
                    case 25:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            cache._PivotCacheRecords.SetDateTime(psis, index, XlsbHelper.GetDateTime(recordData, 0));
                            index++;
                        }
                        break;
                    case 26:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            // Stores the payload's first four bytes as an integer through
                            // SetIndex, the same call used for shared-flag fields in compact rows.
                            cache._PivotCacheRecords.SetIndex(psis, index, BitConverter.ToInt32(recordData, 0));
                            index++;
                        }
                        break;
                    case 31:
                        recordData = reader.ReadRecordData();
                        if (psis != null && index < psis.Length)
                        {
                            int offset = 0;
                            cache._PivotCacheRecords.SetString(psis, index, XlsbHelper.GetString(recordData, ref offset));
                            index++;
                        }
                        break;
                    default:
                        // Unrecognized records are skipped by their declared size, so the loop
                        // stays aligned on the next record id.
                        length = reader.ReadRecordSize();
                        reader.Seek(length);//skip other records we don't care about
                        break;
                }
            }
        }

        /// <summary>
        /// Decodes one compact row whose payload holds the field values back to back in base-field
        /// order; offset walks through it, and each field's width depends on how that field is
        /// stored.
        /// </summary>
        private void ReadPivotCacheRowRecord()
        {
            PivotRecordSharedItem[] psis = new PivotRecordSharedItem[numberOfBaseFields];
            records.Add(psis);
            recordData = reader.ReadRecordData();
            // Expects one flag per base field; a set flag means the field is written as a 4-byte
            // integer.
            bool[] sharedFlags = cache.GetFieldGatheredFlag();
            for (int i = 0, offset = 0; i < numberOfBaseFields; i++)
            {
                if (sharedFlags[i])
                {
                    int si = BitConverter.ToInt32(recordData, offset);
                    if (i < psis.Length)
                    {
                        cache._PivotCacheRecords.SetIndex(psis, i, si);
                    }
                    // Example: with fields [shared, number, string], the integer occupies bytes
                    // 0-3, the double bytes 4-11, and the string starts at byte 12.
                    offset += 4;
                }
                else
                {
                    // Fields without a cache field definition are skipped without advancing
                    // offset, so they are treated as taking no bytes.
                    if (i >= cache._PivotCacheFields.Count)
                        continue;
                    PivotCacheField pcf = (PivotCacheField)cache._PivotCacheFields[i];
                    if (i < psis.Length)
                    {
                        if (pcf.ContainsNumbers)
                        {
                            cache._PivotCacheRecords.SetNumber(psis, i, BitConverter.ToDouble(recordData, offset));
                            offset += 8;
                        }
                        else if (pcf.ContainsDates)
                        {
                            // Date fields that also hold strings are read as strings; only pure
                            // date fields use the 8-byte date form.
                            if (pcf.ContainsStrings)
                            {
                                // GetString advances offset itself through the ref argument, so no
                                // explicit step follows.
                                cache._PivotCacheRecords.SetString(psis, i, XlsbHelper.GetString(recordData, ref offset));
                            }
                            else
                            {
                                cache._PivotCacheRecords.SetDateTime(psis, i, XlsbHelper.GetDateTime(recordData, offset));
                                offset += 8;
                            }
                        }
                        else
                        {
                            cache._PivotCacheRecords.SetString(psis, i, XlsbHelper.GetString(recordData, ref offset));
                        }
                    }
                }
            }
        }
    }
}
