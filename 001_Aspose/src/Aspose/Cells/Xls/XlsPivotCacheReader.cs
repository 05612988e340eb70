/*
 * Reads one pivot cache's stored definition out of the workbook's compound file into a PivotCache
 * object. Read finds the cache's stream, and ReadCache then walks its records in order. The sxdbex
 * record hands off to ReadFormulas, the first sxfdb to ReadSxFDB, which in turn uses ReadGroupData
 * for range grouping, and the first sxdbb to ReadPivotRecords for the row data. All of these share
 * one DataInStream and the fields id, length and recordData, so each parser must leave the stream
 * positioned at the record the next parser expects. DoAfterReading runs last and fills in type
 * flags for fields that have no row records.
 */
using System;
using System.IO;
using Aspose.Ss;
using Aspose.Cells.Collections;
using Aspose.Cells.Utility;
using Aspose.Cells.Pivot;
using System.Collections;
using Aspose.Cells.Tables;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Use one instance per cache, because fields such as sxFdbOptions, hasSXDBB and the row counts
    /// carry over from one record to the next.
    /// </summary>
    internal class XlsPivotCacheReader
    {

        /// <summary>
        /// Id of the record most recently read; the switch statements in every parser branch on it.
        /// </summary>
        private ushort id;
        /// <summary>
        /// Body length of the record most recently read or skipped. ReadSxString and the sxfmla
        /// branches clip against it, and ReadPivotRecords uses it as the byte count of an sxdbb
        /// row.
        /// </summary>
        private ushort length;
        /// <summary>
        /// Two-byte scratch buffer passed to every ReadUShort call.
        /// </summary>
        private byte[] tempData;
        /// <summary>
        /// Body of the current record as handed back by the workbook reader; every parser decodes
        /// at fixed offsets into it.
        /// </summary>
        private byte[] recordData;

        /// <summary>
        /// Cache being filled; it is set in Read only once a matching stream has been found.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PivotCache m_Cache;
        /// <summary>
        /// Created in ReadCache and shared by all parsing methods; its position is the only
        /// hand-off between them.
        /// </summary>
        private DataInStream stream;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Worksheet sheet;
        /// <summary>
        /// Supplies the compound file, the BIFF version, the string decoder with its TOffset
        /// cursor, and the raw record reader.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private XlsWorkbookReader workbookReader;

        /// <summary>
        /// Row count from the sxdb record, passed as the size hint to PivotCacheRecordCollection.
        /// </summary>
        private int _numberOfRow = 0;

        /// <summary>
        /// Count of base fields from sxdb. It sizes sxFdbOptions and is later clamped in
        /// ReadPivotRecords to the number of fields actually read.
        /// </summary>
        private int _numberOfBaseFields = 0;

        private int _numberOfFields = 0;

        /// <summary>
        /// Set once ReadPivotRecords starts, so DoAfterReading knows row data existed and does not
        /// infer types from options.
        /// </summary>
        private bool hasSXDBB = false;

        /// <summary>
        /// Raw option word of each sxfdb record, in field order, kept for DoAfterReading; fields
        /// beyond the sxdb count are not stored.
        /// </summary>
        private ushort[] sxFdbOptions;


        /// <summary>
        /// Only tempData is allocated here; everything else is set by Read and ReadCache.
        /// </summary>
        internal XlsPivotCacheReader()
        {
            tempData = new byte[2];
        }

        /// <summary>
        /// Finds and parses the stream for cache.Id. It returns without touching the cache when
        /// neither storage or the stream exists.
        /// </summary>
        internal void Read(PivotCache cache, Worksheet sheet, XlsWorkbookReader workbookReader)
        {
            this.workbookReader = workbookReader;
            FileSystem fs = workbookReader.CompoundFile;
            // The "_SX_DB_CUR" storage is preferred, and "_SX_DB" is used only when it is absent.
            MemoryStorage root = fs.Root.GetStorage("_SX_DB_CUR");
            if (root == null)
            {
                root = fs.Root.GetStorage("_SX_DB");
            }
            if (root == null)
            {
                return;
            }
            // The stream name is the string PalFormatter.IntToStrX4 builds from cache.Id.
            string id = PalFormatter.IntToStrX4(cache.Id);
            MemoryStream ms = root.GetStream(id);
            if (ms == null)
            {
                return;
            }
            this.m_Cache = cache;
            // Removing the stream from the storage means a second Read for the same id finds
            // nothing and returns at the null check.
            root.Remove(id);
            this.sheet = sheet;
            ReadCache(ms);
            DoAfterReading();
        }

        /// <summary>
        /// Applies only when no sxdbb record was seen. Each field that has no shared items and
        /// whose stored option has BIT_7 set is marked as holding strings and blanks.
        /// </summary>
        private void DoAfterReading()
        {
            if (!hasSXDBB && sxFdbOptions != null && m_Cache._PivotCacheFields != null)
            {
                // Bounded by both arrays, since the file may declare more base fields than sxfdb
                // records, or the reverse.
                for (int i = 0, count = Math.Min(sxFdbOptions.Length, m_Cache._PivotCacheFields.Count); i < count; i++)
                {
                    PivotCacheField field = (PivotCacheField)m_Cache._PivotCacheFields[i];
                    bool isEmpty = (field._data == null || field._data.Count == 0);
                    if (isEmpty)
                    {
                        if (((sxFdbOptions[i] & XlsConstants.BIT_7) != 0))
                        {
                            field.ContainsStrings = true;
                            field.ContainsBlanks = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Record dispatcher for the top of the cache stream. It runs until the stream ends, an eof
        /// record is met, or the row data has been read.
        /// </summary>
        private void ReadCache(MemoryStream ms)
        {
            stream = new DataInStream(ms);

            while (!stream.IsEnd)
            {
                // Every record starts with a two-byte id. ReadRecordData then consumes the length
                // and body, and the skip branches read the length themselves.
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 198:   //sxdb
                        ReadRecordData();
                        // sxdb layout as read here: int32 row count at 0, then ushorts for id,
                        // options, block size, base field count and field count at 4, 6, 8, 10 and
                        // 12, and an int16 character count at 18 with the string starting at 20.
                        this._numberOfRow = BitConverter.ToInt32(recordData, 0);
                        m_Cache.Id = BitConverter.ToUInt16(recordData, 4);
                        m_Cache._sxdbOption = BitConverter.ToUInt16(recordData, 6);
                        m_Cache.NumberOfEachBlock = BitConverter.ToUInt16(recordData, 8);

                        this._numberOfBaseFields = BitConverter.ToUInt16(recordData, 10);
                        this.sxFdbOptions = new ushort[this._numberOfBaseFields];
                        this._numberOfFields = BitConverter.ToUInt16(recordData, 12);
                        int cch = BitConverter.ToInt16(recordData, 18);
                        // A character count of -1 means no name is stored, so refreshedByWho keeps
                        // its previous value.
                        if (cch != -1)
                        {
                            workbookReader.TOffset[0] = 20;
                            m_Cache.refreshedByWho = workbookReader.Read16BitString(this.recordData, workbookReader.TOffset, cch);
                        }
                        break;
                    case 290:   //sxdbex
                        ReadRecordData();
                        // Only a non-negative double is taken as the refresh date; a negative
                        // value leaves _refreshDateDValue unchanged.
                        double val = BitConverter.ToDouble(recordData, 0);
                        if (val >= 0)
                        {
                            m_Cache._refreshDateDValue = val;
                        }
                        // The ushort at offset 8 tells whether calculated-item formula records
                        // follow.
                        int count = BitConverter.ToUInt16(recordData, 8);
                        if (count != 0)
                        {
                            ReadFormulas(count);
                        }
                        break;
                    case 199:   //sxfdb
                        // Steps back over the id so that ReadSxFDB sees this sxfdb record as its
                        // first record and creates the first field from it.
                        stream.SeekFromCurrent(-2);
                        ReadSxFDB();
                        PivotCacheField cachehField = null;

                        // Once all fields are read, each gathered field with no shared items but
                        // with group items gets its _data set to null. Each field with group items
                        // and no shared items is flagged IsNotSrcField.
                        for (int i = 0; i < this.m_Cache._PivotCacheFields.Count; i++)
                        {
                            cachehField = (PivotCacheField)this.m_Cache._PivotCacheFields[i];
                            bool isEmpty = (cachehField._data == null || cachehField._data.Count == 0);
                            if (cachehField.IsGatherd && isEmpty)
                            {
                                bool hasGroup = (cachehField._group != null && cachehField._group._data != null && cachehField._group._data.Count > 0);
                                if (hasGroup)
                                {
                                    cachehField._data = null;
                                }
                            }

                            if (cachehField.HasGroupItems && isEmpty)
                            {
                                cachehField.IsNotSrcField = true;
                            }
                        }

                        break;
                    case 200:   //sxdbb
                        // Rewinds so ReadPivotRecords reads this sxdbb itself as its first row.
                        // The method then returns, skipping the final check below.
                        stream.SeekFromCurrent(-2);

                        ReadPivotRecords();
                        return;
                    case 10:    //eof
                        // Skips the two-byte length word of the eof record and stops; this path
                        // also skips the check below.
                        stream.SeekFromCurrent(2);
                        return;
                    default:
                        length = stream.ReadUShort(tempData);
                        stream.SeekFromCurrent((int)length);
                        break;
                }
            }
            // This is reached only when the stream runs out inside the loop. If no row data was
            // read by then, the 0x1 option bit is cleared through SetSxDbOption(false, 0x1).
            if (m_Cache._PivotCacheRecords == null)
            {
                m_Cache.SetSxDbOption(false, 0x1);
            }
        }

        /// <summary>
        /// Reads calculated items until it meets an eof, sxfdb or sxdbb id. Nested records attach
        /// to the most recent parent: sxname to the current item, sxnamepr to the last sxname,
        /// sxrule to the current item, sxfilt to the last rule, and sxitm to the last filter.
        /// </summary>
        private void ReadFormulas(int count)
        {
            PivotCalculatedItem current = null;
            SxName sxName = null;
            PivotArea sxRule = null;
            PivotAreaFilter sxFilter = null;
            while (true)
            {
                this.id = this.stream.ReadUShort(tempData);
                switch (this.id)
                {
                    case 249:   //sxfmla
                        this.ReadRecordData();
                        // Each sxfmla starts a new calculated item, and the item is added to the
                        // cache's collection right away.
                        current = new PivotCalculatedItem(this.m_Cache);
                        if (m_Cache.PivotFormulas == null)
                        {
                            m_Cache.PivotFormulas = new PivotCalculateItemCollection();
                        }
                        m_Cache.PivotFormulas.Add(current);
                        // The declared formula size is clipped to the body minus its four-byte
                        // header. For example, a declared size of 30 in a 20-byte record copies 16
                        // bytes, starting at offset 4.
                        int len = BitConverter.ToUInt16(recordData, 0);
                        if (len > length - 4)
                        {
                            len = Math.Max(0, length - 4);
                        }
                        current.BinaryFormula = new byte[len];
                        Array.Copy(recordData, 4, current.BinaryFormula, 0, len);
                        break;
                    case 246:           //sxname
                        ReadRecordData();
                        sxName = new SxName();
                        // An sxname that comes before any sxfmla is still decoded, but it is not
                        // attached to any item.
                        if (current != null)
                        {
                            if (current.SxNames == null)
                            {
                                current.SxNames = new SxNames();
                            }
                            current.SxNames.Add(sxName);
                        }
                        sxName.Option = BitConverter.ToUInt16(recordData, 0);
                        sxName.Field = BitConverter.ToUInt16(recordData, 2);
                        sxName.Function = BitConverter.ToUInt16(recordData, 4);
                        break;
                    case 248:               //sxnamepr
                        ReadRecordData();
                        SxNamePair pair = new SxNamePair();
                        if (sxName != null)
                        {
                            // A pair is attached to the latest sxname, even if that name belongs
                            // to an earlier formula.
                            sxName.Pairs.Add(pair);
                        }
                        pair.Field = BitConverter.ToUInt16(recordData, 0);
                        pair.ItemIndex = BitConverter.ToUInt16(recordData, 2);
                        pair.Option = BitConverter.ToUInt16(recordData, 6);
                        break;
                    case 240:   //sxrule
                        ReadRecordData();
                        // The rule's dimension and field index are single bytes, followed by a
                        // ushort option word.
                        if (current != null)
                        {
                            current.SxRule = sxRule = new PivotArea(null);
                            sxRule.Dim = recordData[0];
                            sxRule.FieldIndex = recordData[1];
                            sxRule.Option = BitConverter.ToUInt16(recordData, 2);
                        }
                        break;
                    case 242:   //sxfilt
                        ReadRecordData();
                        sxFilter = new PivotAreaFilter();
                        sxRule._filters.Add(sxFilter);
                        sxFilter.Option1 = BitConverter.ToUInt16(recordData, 0);
                        sxFilter.Option2 = BitConverter.ToUInt16(recordData, 2);
                        sxFilter.SubtotalsSet = BitConverter.ToUInt16(recordData, 4);
                        break;
                    case 245:    //sxitm
                        ReadRecordData();
                        if (sxFilter != null)
                        {
                            if (sxFilter.ItemIndexes == null)
                            {
                                sxFilter.ItemIndexes = new IntArrayList();
                            }
                            sxFilter.ItemIndexes.Add(BitConverter.ToUInt16(recordData, 0));
                        }
                        break;
                    case 259:   //sxfDxf
                        ReadRecordData();
                        if (current != null)
                        {
                            // Only the int16 at offset 2 is used, stored as the item's ApplyField.
                            current.ApplyField = BitConverter.ToInt16(recordData, 2);
                        }
                        break;
                    case 10:    //eof
                    case 199:   //sxfdb
                    case 200:   //sxdbb
                        // Rewinds over the id so that ReadCache handles the record that ended the
                        // formula block.
                        stream.SeekFromCurrent(-2);
                        return;
                    default:
                        length = stream.ReadUShort(tempData);
                        stream.SeekFromCurrent((int)length);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads field definitions and their shared items until an eof record or the end of the
        /// stream. Each sxfdb starts a new field, and every item or grouping record that follows
        /// applies to that latest field. An sxdbb met along the way is passed to ReadPivotRecords
        /// and parsing then continues.
        /// </summary>
        internal void ReadSxFDB()
        {
            PivotCacheField fdb = null;
            bool readRange = false;
            int fieldCount = 0;
            while (!stream.IsEnd)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 199:   //sxfdb
                        // fieldCount is 1-based and indexes sxFdbOptions. readRange resets so
                        // items of the new field go to the group collection first.
                        fieldCount++;
                        readRange = false;
                        ReadRecordData();
                        fdb = new PivotCacheField(m_Cache, null, true);

                        if (m_Cache._PivotCacheFields == null)
                        {
                            m_Cache._PivotCacheFields = new ArrayList();
                        }
                        m_Cache._PivotCacheFields.Add(fdb);
                        ushort option = BitConverter.ToUInt16(recordData, 0);
                        // Options of fields beyond the base field count from sxdb are dropped
                        // rather than overflowing the array.
                        if (fieldCount <= this.sxFdbOptions.Length)
                        {
                            this.sxFdbOptions[fieldCount - 1] = option;
                        }
                        // sxfdb layout as read here: option at 0, parent index at 2, base index at
                        // 4, group item count at 8, discrete item count at 10, and the field name
                        // starting at 14.
                        int index = BitConverter.ToUInt16(recordData, 2);
                        ushort baseIndex = BitConverter.ToUInt16(recordData, 4);
                        int numg = BitConverter.ToUInt16(recordData, 8);
                        int sxdiscrItm = BitConverter.ToUInt16(recordData, 10);
                        workbookReader.TOffset[0] = 14;
                        fdb._name = workbookReader.Read16BitString(this.recordData, workbookReader.TOffset);
                        fdb.ContainsDates = ((option & XlsConstants.BIT_11) != 0);
                        fdb.IsServerBased = ((option & XlsConstants.BIT_13) != 0);
                        fdb.CantGetUniqueItems = ((option & XlsConstants.BIT_14) != 0);
                        fdb.IsGatherd = ((option & XlsConstants.BIT_0) != 0);
                        // BIT_6 marks the field as holding integers and takes precedence over
                        // BIT_5 for doubles. BIT_10 without BIT_7 also sets doubles, independently
                        // of both.
                        if ((option & XlsConstants.BIT_6) != 0)
                        {
                            fdb.ContainsInts = true;
                        }
                        else if ((option & XlsConstants.BIT_5) != 0)
                        {
                            fdb.ContainsDoubles = true;
                        }
                        if ((option & XlsConstants.BIT_10) != 0 && (((option & XlsConstants.BIT_7) == 0)))
                        {
                            fdb.ContainsDoubles = true;
                        }
                        // Only gathered fields that do not have BIT_15 get a shared item
                        // collection; items for any other field are dropped by SetSxFDBItem unless
                        // a group collection exists.
                        if (fdb.IsGatherd && (option & XlsConstants.BIT_15) == 0)
                        {
                            fdb._data = new SharedItemCollection();
                        }

                        if ((option & XlsConstants.BIT_15) != 0)
                        {
                            fdb.IsNotSrcField = true;
                        }
                        bool isAutoStart = false;
                        // The group gets its own item collection only when the record declares
                        // group items (numg > 0).
                        if ((option & XlsConstants.BIT_4) != 0)//a grouping field
                        {
                            CacheFieldGroupPr group = new CacheFieldGroupPr(fdb);
                            fdb._group = group;
                            if (numg > 0)
                                fdb._group._data = new SharedItemCollection();
                            fdb._group._baseIndex = baseIndex;
                            if ((option & XlsConstants.BIT_3) != 0)//a grouping child field
                            {
                                fdb._group._parentIndex = index;
                                // baseIndex is unsigned, so this tests for zero. When the field
                                // also has shared items, the field's own Index replaces it and
                                // isAutoStart protects that choice from the assignment below.
                                if (baseIndex <= 0 && fdb._data != null)
                                {
                                    isAutoStart = true;
                                    fdb._group._baseIndex = fdb.Index;
                                }
                            }
                        }

                        // Ensures a child field always has a group and a parent index, even when
                        // BIT_4 was not set. The raw base index is applied unless it is 0xFFFF or
                        // the substitution above was made.
                        if ((option & XlsConstants.BIT_3) != 0)//a grouping child field
                        {
                            CacheFieldGroupPr group = fdb._group;
                            if (group == null)
                            {
                                group = new CacheFieldGroupPr(fdb);
                                fdb._group = group;
                            }
                            fdb._group._parentIndex = index;
                            if (baseIndex < 0xFFFF)
                                if (!isAutoStart) fdb._group._baseIndex = baseIndex;
                        }

                        // Discrete grouping gets a group with the raw base index if none exists
                        // yet, plus an empty list that record 217 fills.
                        if (sxdiscrItm > 0)
                        {
                            CacheFieldGroupPr group = fdb._group;
                            if (group == null)
                            {
                                group = new CacheFieldGroupPr(fdb);
                                fdb._group = group;
                                group._baseIndex = baseIndex;
                            }
                            if (numg > 0)
                                fdb._group._data = new SharedItemCollection();
                            if (sxdiscrItm > 0)
                            {
                                fdb._group._discretePr = new IntArrayList();
                            }
                        }
                        break;
                    case 443:   //sxfdbtype
                        ReadRecordData();
                        if (fdb != null)
                        {
                            fdb._Type = BitConverter.ToUInt16(recordData, 0);
                        }
                        break;
                    case 201:   //sxnum
                        {
                            ReadRecordData();
                            double val1 = BitConverter.ToDouble(recordData, 0);
                            SharedItem item1 = new NumberSharedItem(val1);
                            SetSxFDBItem(fdb, item1, readRange);
                            // A value is counted as an integer when it is whole and within the
                            // long range. For example, 3.0 sets ContainsInts and 2.5 sets
                            // ContainsDoubles.
                            if (Math.Abs(val1) <= 9.2233720368547758E+018 && val1 == (long)val1)
                                fdb.ContainsInts = true; else fdb.ContainsDoubles = true;
                            break;
                        }
                    case 202:   //sxbool
                        {
                            ReadRecordData();
                            SharedItem item2 = new BooleanSharedItem(recordData[0] != 0);
                            SetSxFDBItem(fdb, item2, readRange);
                            fdb.ContainsBooleans = true;
                            break;
                        }
                    case 204:   //sxint
                        {
                            ReadRecordData();
                            SharedItem item3 = new NumberSharedItem(BitConverter.ToInt16(recordData, 0));
                            SetSxFDBItem(fdb, item3, readRange);
                            fdb.ContainsInts = true;
                            break;
                        }
                    case 205:   //sxstring
                        ReadRecordData();
                        string str2 = ReadSxString();
                        SharedItem item4 = new StringSharedItem(str2);
                        SetSxFDBItem(fdb, item4, readRange);
                        // String items of a field with group items do not mark the field itself as
                        // holding strings.
                        if (fdb != null && !fdb.HasGroupItems)
                        {
                            fdb.ContainsStrings = true;
                        }
                        break;
                    case 206:   //sxdtr
                        {
                            ReadRecordData();
                            SharedItem item7 = new DateTimeSharedItem(GetDateTime(recordData, 0));
                            SetSxFDBItem(fdb, item7, readRange);
                            fdb.ContainsDates = true;
                            break;
                        }
                    case 207:   //sxnil
                        {
                            ReadRecordData();
                            SharedItem item8 = new BlankSharedItem();
                            SetSxFDBItem(fdb, item8, readRange);
                            fdb.ContainsBlanks = true;
                            break;
                        }
                    case 203:  //sxerr, used when the cache has a data source
                        {
                            ReadRecordData();
                            SharedItem item6 = new ErrorSharedItem(recordData[0]);
                            SetSxFDBItem(fdb, item6, readRange);
                            fdb.ContainsErrors = true;
                            break;
                        }
                    case 249:   //sxfmla
                        ReadRecordData();
                        // The formula bytes are clipped the same way as in ReadFormulas. Giving
                        // the field a formula marks it as not coming from the source, and creates
                        // the list that later sxname records fill.
                        int offset = BitConverter.ToUInt16(recordData, 0);
                        if (offset > length - 4)
                        {
                            offset = Math.Max(0, length - 4);
                        }
                        if (fdb != null)
                        {
                            fdb._binaryFormula = new byte[offset];
                            Array.Copy(recordData, 4, fdb._binaryFormula, 0, offset);
                            fdb._sxNames = new System.Collections.Generic.List<SxName>();
                            fdb.IsNotSrcField = true;
                        }
                        break;
                    case 246:   //sxname
                        ReadRecordData();
                        SxName sxName = new SxName();
                        if (fdb != null)
                        {
                            // _sxNames exists only once this field has had an sxfmla record.
                            fdb._sxNames.Add(sxName);
                        }
                        sxName.Option = BitConverter.ToUInt16(recordData, 0);
                        sxName.Field = BitConverter.ToUInt16(recordData, 2);
                        sxName.Function = BitConverter.ToUInt16(recordData, 4);
                        break;
                    case 200:   //sxdbb
                        // Rewinds so ReadPivotRecords starts on this sxdbb. When it returns at
                        // eof, this loop goes on with whatever records follow.
                        stream.SeekFromCurrent(-2);
                        ReadPivotRecords();

                        break;
                    case 216:   //sxrng
                        // Range records that come before any field are not consumed here; the loop
                        // reads their bytes as record ids.
                        if (fdb != null)
                        {
                            if (fdb._group == null)
                            {
                                // A field without a group cannot hold range properties, so the
                                // record body is skipped.
                                length = stream.ReadUShort(tempData);
                                stream.SeekFromCurrent((int)length);
                            }
                            else
                            {
                                ReadRecordData();
                                // Flag byte: bit 0 is auto start and bit 1 is auto end, and bits 2
                                // to 4 give the grouping type. For example, 0x0D gives start true,
                                // end false, and type (0x0D & 0x1F) >> 2 = 3.
                                fdb._group.InnnerRangeGroupingProperties._isAutoStart = ((recordData[0] & 0x1) != 0);
                                fdb._group.InnnerRangeGroupingProperties._isAutoEnd = ((recordData[0] & 0x2) != 0);
                                fdb._group.InnnerRangeGroupingProperties._ByType = PivotUtil.ToPivotGroupByType((recordData[0] & 0x1F) >> 2);
                                // Start, end and interval records are consumed here, so they never
                                // reach the shared item branches.
                                ReadGroupData(fdb._group.InnnerRangeGroupingProperties);
                            }
                            // From now on this field's items go to _data instead of the group's
                            // collection.
                            readRange = true;
                        }
                        break;
                    case 217:   //discrete grouping items
                        {
                            ReadRecordData();
                            if (fdb != null)
                            {
                                // Each two bytes of the body is one int16 added to the discrete
                                // grouping list created when the sxfdb declared discrete items.
                                for (int i1 = recordData.Length, i2 = 0; i2 < i1; i2 += 2)
                                {
                                    fdb._group._discretePr.Add(BitConverter.ToInt16(recordData, i2));
                                }
                            }
                        }
                        break;
                    case 10:    //eof
                        // Skips the eof record's length word and ends field parsing.
                        stream.SeekFromCurrent(2);
                        return;
                    default:
                        length = stream.ReadUShort(tempData);
                        stream.SeekFromCurrent((int)length);
                        break;
                }
            }
        }

        /// <summary>
        /// Routes a parsed item to a collection. After a range record, items go to the field's own
        /// _data; otherwise the group collection wins when present. The item is dropped when there
        /// is no field or the chosen target is null.
        /// </summary>
        private void SetSxFDBItem(PivotCacheField fdb, SharedItem item, bool readSxRng)
        {
            if (fdb != null)
            {
                if (readSxRng)
                {
                    if (fdb._data != null)
                    {
                        fdb._data.AddRead(item);
                    }
                }
                else
                {
                    if (fdb._group != null && fdb._group._data != null)
                    {
                        fdb._group._data.AddRead(item);
                    }
                    else
                    {
                        if (fdb._data != null)
                        {
                            fdb._data.AddRead(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes an sxstring body. A count of 0xFFFF means no string, and the count is otherwise
        /// clipped to what the record can hold.
        /// </summary>
        private string ReadSxString()
        {
            ushort cch = BitConverter.ToUInt16(recordData, 0);
            if (cch == 0xFFFF)
                return null;
            // From BIFF 8 on, one option byte follows the count, and a nonzero option means
            // two-byte characters. For example, length 13 with option 1 allows (13 - 2 - 1) / 2 =
            // 5 characters, so a count of 8 becomes 5.
            int len = (int)(length - 2);
            if (!(workbookReader.BiffVersion < 8))
            {
                len -= 1;
                if (recordData[2] != 0)
                {
                    len /= 2;
                }
            }
            if (cch > len)
                cch = (ushort)len;
            workbookReader.TOffset[0] = 2;
            string retVal = workbookReader.Read16BitString(this.recordData, workbookReader.TOffset, cch);
            return retVal;
        }

        /// <summary>
        /// Reads up to three value records by position: 0 is start, 1 is end, and 2 is the
        /// interval. Any other record is rewound and left for ReadSxFDB.
        /// </summary>
        private void ReadGroupData(CacheRangeGroupPr rng)
        {
            int num = 0;
            while (!stream.IsEnd)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 201:   //sxnum
                        {
                            ReadRecordData();
                            NumberSharedItem item1 = new NumberSharedItem(BitConverter.ToDouble(recordData, 0));

                            // Numeric records fill start, end or interval depending on their
                            // position.
                            if (num == 0)
                            {
                                rng._startNum = item1._Value;
                            }
                            else if (num == 1)
                            {
                                rng._endNum = item1._Value;
                            }
                            else if (num == 2)
                            {
                                rng._groupInterval = item1._Value;
                            }
                            num++;
                            break;
                        }
                    case 204:   //sxint
                        {
                            ReadRecordData();
                            int int1 = BitConverter.ToInt16(recordData, 0);
                            // Integer records set only the interval; at positions 0 and 1 they are
                            // counted but their value is ignored.
                            if (num == 2)
                            {
                                rng._groupInterval = int1;
                            }
                            num++;
                            break;
                        }
                    case 206:   //sxdtr
                        {
                            ReadRecordData();
                            DateTimeSharedItem item2 = new DateTimeSharedItem(GetDateTime(recordData, 0));
                            // Dates fill start and end; a date at position 2 is counted without
                            // being stored.
                            if (num == 0)
                            {
                                rng._startDate = item2._Value;
                            }
                            else if (num == 1)
                            {
                                rng._endDate = item2._Value;
                            }
                            num++;
                            break;
                        }
                    default:
                        this.stream.SeekFromCurrent(-2);
                        return;
                }
                // Once three values have been read, the range is complete and the next record is
                // left for the caller.
                if (num == 3)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the row data. Each sxdbb record begins a row and holds shared-item indexes for the
        /// gathered fields. The value records that follow give inline values for the fields that
        /// are not gathered, in field order.
        /// </summary>
        private void ReadPivotRecords()
        {
            int cacheFieldCount = m_Cache._PivotCacheFields == null ? 0 : m_Cache._PivotCacheFields.Count;
            // The base field count from sxdb is clamped to the fields actually read, so the array
            // below can always be filled.
            if (_numberOfBaseFields > cacheFieldCount)
            {
                _numberOfBaseFields = cacheFieldCount;
            }
            PivotCacheRecordCollection records = new PivotCacheRecordCollection(m_Cache, _numberOfRow);
            m_Cache._PivotCacheRecords = records;
            records.Init(_numberOfBaseFields);
            PivotCacheField[] array = new PivotCacheField[_numberOfBaseFields];
            for (int index = 0; index < this._numberOfBaseFields; index++)
            {
                array[index] = (PivotCacheField)m_Cache._PivotCacheFields[index];
            }

            // Marks that rows were read, so DoAfterReading leaves the field types alone.
            hasSXDBB = true;
            int index2 = 0;
            PivotRecordSharedItem[] datas = null;
            while (!stream.IsEnd)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 200:   //sxdbb
                        datas = new PivotRecordSharedItem[_numberOfBaseFields];
                        records.Add(datas);
                        index2 = 0;
                        ReadRecordData();
                        int i1 = 0;
                        // Bytes map to gathered fields in order, skipping fields that are not
                        // gathered. A field with more than 255 items takes two bytes. For example,
                        // with fields [A small, B not gathered, C large], bytes 03 10 01 give A
                        // index 3 and C 0x0110 = 272 on a little-endian host.
                        for (int i2 = 0; i2 < length; i2++)
                        {
                            while (i1 < _numberOfBaseFields)
                            {
                                if (array[i1].IsGatherd)
                                {
                                    break;
                                }
                                i1++;
                            }
                            // The row stops once every gathered field has an index, even if bytes
                            // remain.
                            if (i1 >= array.Length)
                            {
                                break;
                            }

                            if (array[i1].MoreThan255Items)
                            {
                                records.SetIndex(datas, i1, BitConverter.ToUInt16(recordData, i2));
                                i2++;
                            }
                            else
                            {
                                records.SetIndex(datas, i1, recordData[i2]);
                            }

                            i1++;
                        }

                        break;
                    case 201:   //sxnum
                    case 202:   //sxbool
                    case 203:   //sxerr
                    case 205:   //sxstring
                    case 206:   //sxdtr
                    case 207:   //sxnil
                        {
                            // Moves index2 to the next field that is not gathered, because only
                            // those fields carry inline values.
                            while (index2 < _numberOfBaseFields)
                            {
                                if (!array[index2].IsGatherd)
                                {
                                    break;
                                }

                                index2++;
                            }
                            ReadRecordData();
                            // An empty body is ignored for every type except sxnil, which has no
                            // payload anyway.
                            if (length == 0 && id != 207)
                                break;
                            // Values that come before any sxdbb, or beyond the last base field,
                            // are skipped.
                            if (datas != null)
                            {
                                if (index2 >= datas.Length) break;
                                switch (id)
                                {
                                    case 201:
                                        {
                                            double val = BitConverter.ToDouble(recordData, 0);
                                            records.SetNumber(datas, index2, val);
                                            // Same integer test as for shared items, except that a
                                            // value of exactly 2^63 counts as a double here.
                                            if (Math.Abs(val) < 9.2233720368547758E+018 && (long)val == val)
                                            {
                                                array[index2].ContainsInts = true;
                                            }
                                            else
                                            {
                                                array[index2].ContainsDoubles = true;
                                            }
                                            index2++;
                                            break;
                                        }
                                    case 202:
                                        records.SetBoolean(datas, index2, recordData[0] != 0);
                                        array[index2].ContainsBooleans = true;
                                        index2++;
                                        break;
                                    case 203:
                                        records.SetError(datas, index2, recordData[0]);
                                        array[index2].ContainsErrors = true;
                                        index2++;
                                        break;
                                    case 205:
                                        {
                                            string str = ReadSxString();
                                            records.SetString(datas, index2, str);
                                            array[index2].ContainsStrings = true;
                                            index2++;
                                            break;
                                        }
                                    case 206:
                                        records.SetDateTime(datas, index2, GetDateTime(recordData, 0));
                                        array[index2].ContainsDates = true;
                                        index2++;
                                        break;
                                    case 207:
                                        records.SetBlank(datas, index2);
                                        array[index2].ContainsBlanks = true;
                                        index2++;
                                        break;
                                }
                            }
                            break;
                        }
                    case 10:    //eof
                        // Skips the eof record's length word and returns to the caller's loop.
                        stream.SeekFromCurrent(2);
                        return;
                    default:
                        // The check avoids reading a length past the end when a stray id is the
                        // last thing in the stream.
                        if (!stream.IsEnd)
                        {
                            length = stream.ReadUShort(tempData);
                            stream.SeekFromCurrent((int)length);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the current record's body through the workbook reader and keeps its buffer and
        /// length in recordData and length. The record id must already have been read.
        /// </summary>
        private void ReadRecordData()
        {
            this.workbookReader.ReadRecordData(stream, 0);
            recordData = workbookReader.RecordData;
            length = workbookReader.RecordLength;
        }


        /// <summary>
        /// Decodes an sxdtr body from recordData: ushort year at 0 and ushort month at 2, then
        /// single bytes for day, hour, minute and second. A day of zero yields the value
        /// CellsHelper returns for the double 0, and years above 9999 are clamped to 9999.
        /// </summary>
        private DateTime GetDateTime(byte[] data, int offset)
        {
            int year = BitConverter.ToUInt16(recordData, offset);
            int month = BitConverter.ToUInt16(recordData, 2 + offset);
            byte day = recordData[4 + offset];
            DateTime value = new DateTime(1900, 1, 1);
            if (day == 0)
            {
                value = CellsHelper.GetDateTimeFromDouble(0, false);
            }
            else
            {
                byte hour = recordData[5 + offset];
                byte min = recordData[6 + offset];
                byte second = recordData[7 + offset];
                if (year > 9999)
                {
                    year = 9999;
                }
                value = CreateDateTime(year, month, day, hour, min, second);
            }

            return value;
        }

        /// <summary>
        /// Gregorian rule: for example, 2024 and 2000 are leap years, while 1900 is not.
        /// </summary>
        private bool IsLeapYear(int year)
        {
            return ((((year % 4) == 0) && ((year % 100) != 0)) || ((year % 400) == 0));
        }

        /// <summary>
        /// Clamps out-of-range parts so DateTime gets a valid date. For example, February 30
        /// becomes the 29th in 2024 and the 28th in 2023, and hour 25 becomes 23.
        /// </summary>
        private DateTime CreateDateTime(int year, int month, int dom, int hour, int min, int second)
        {
            switch (month)
            {
                case 0x02:
                    if (IsLeapYear(year)) dom = (dom > 29) ? 29 : dom;
                    else dom = (dom > 28) ? 28 : dom;
                    break;

                case 0x01:
                case 0x03:
                case 0x05:
                case 0x07:
                case 0x08:
                case 0x0A:
                case 0x0C:
                    dom = (dom > 31) ? 31 : dom;
                    break;

                case 0x04:
                case 0x06:
                case 0x09:
                case 0x0B:
                    dom = (dom > 30) ? 30 : dom;
                    break;
            }

            // Months are clamped after the day switch, so month 13 with day 31 skips the day clamp
            // and becomes December 31.
            month = (month > 12) ? 12 : month;
            hour = (hour > 23) ? 23 : hour;
            min = (min > 59) ? 59 : min;
            second = (second > 59) ? 59 : second;

            return new DateTime(year, month, dom, hour, min, second);
        }
    }
}
