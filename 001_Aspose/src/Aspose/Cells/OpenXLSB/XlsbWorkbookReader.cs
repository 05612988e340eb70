/*
 * Decodes the workbook-level stream of an XLSB file into the Workbook: Read loops over record ids
 * from an XlsbBinaryReader and hands each recognised record to a method that parses its payload
 * into settings, protection, defined names, sheets, external links, views, pivot caches or
 * data-model entries. Groups such as book views, bound sheets and externals are read by inner
 * loops that consume records until their closing id and then return to the outer loop. The id,
 * length and recordData fields are scratch state shared by every reader, and reader is only set by
 * Read, so the instance methods need Read to have started first. Sheet records and pivot cache
 * records are also registered in xlsbReader._impData, where the reader's other parts can look them
 * up by relationship id.
 */
using System;
using System.Text;
using Aspose.Cells.Bin;
using System.Collections;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbWorkbookReader
    {
        /// <summary>
        /// Target workbook taken from the XlsbReader; every parser writes into it or its settings.
        /// </summary>
        Workbook workbook;
        WorksheetCollection sheets;
        /// <summary>
        /// Scratch fields shared by all readers: the last record id, the last skipped size and the
        /// last record payload; each method overwrites them.
        /// </summary>
        int id;
        int length;
        byte[] recordData;
        XlsbReader xlsbReader;
        XlsbBinaryReader reader;
        /// <summary>
        /// Maps each external link source string to the SupbookData created for it; filled while
        /// externals are read and exposed to other internal code.
        /// </summary>
        internal Hashtable supBookSrcs;
        #region Constructors

        
        /// <summary>
        /// Captures the workbook and its worksheet collection from the owning XlsbReader; nothing
        /// is parsed until Read is called.
        /// </summary>
        internal XlsbWorkbookReader(XlsbReader xlsbReader)
        {
            this.xlsbReader = xlsbReader;
            this.workbook = xlsbReader._workbook;
            this.sheets = workbook.Worksheets;
            supBookSrcs = new Hashtable();
        }
        #endregion
        #region Read

        /// <summary>
        /// Reads the specified binary reader.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        internal void Read(XlsbBinaryReader binaryReader)
        {

            // Stored in a field because every Read* helper pulls its records from this same
            // reader.
            this.reader = binaryReader;
            
            // Counts records of unknown id whose size is zero; it is never reset, so it counts
            // across the whole stream, not consecutive records.
            int errorCode = 0;
            
            
            while (true)
            {
                // Each iteration reads one id and either hands it to a parser (which consumes the
                // size and payload) or skips the payload in the default branch, keeping the stream
                // aligned on record boundaries.
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 0x84:
                        // Id 0x84 ends the workbook stream: one byte after the id is skipped and
                        // control returns to the caller.
                        reader.Seek(1);
                        return;

                    case 0x2A4:
                        ReadBrtFileSharingIso();
                        break;

                    case 0x224:
                        ReadBrtFileSharing();
                        break;

                    case 0x99:
                        ReadWbProp();
                        break;

                    case 0x9D:
                        ReadBrtCalcProp();
                        break;
                        

                    case 0x87:
                        ReadBookViews();
                        break;

                    case 0x8F:
                        ReadBoundSheets();
                        break;

                    case 0x18D:
                        ReadBrtUserBookView();
                        break;

                    case 0x161:
                        ReadExternals();
                        break;

                    case 0x27:
                        ReadName();
                        break;

                    case 0x817:
                        ReadBrtAbsPath15();
                        break;

                    case 0x225:
                        ReadOleSize();
                        break;

                    case 0x2A5:
                        ReadWorkbookProtectionIso();
                        break;

                    case 0x216:
                        ReadWorkbookProtection();
                        break;

                    case 0x182:
                        ReadPivotCaches();
                        break;

                    case 0x46D:
                        ReadSlicerCachesPivotCacheId();
                        break;

                    case 0x825:
                        ReadTimelineCacheID();
                        break;

                    case 0x13E9:
                        ReadBrtCalcFeature();
                        break;

                    case 0x84D:
                        ReadModelTable();
                        break;

                    case 0x850:
                        ReadModelRelationship();
                        break;

                    case 0x85B:
                        ReadModelTimeGrouping();
                        break;

                    case 0x85D:
                        ReadModelTimeGroupingCalcCol();
                        break;

                    case 0x045D:
                        ReadBrtWbProp14();
                        break;

                    case 0x082B:
                        // Only bit 0 of the first payload byte is used; e.g. a first byte of 0x03
                        // sets chartTrackingRefBase to true.
                        recordData = reader.ReadRecordData();
                        workbook.Settings.chartTrackingRefBase = (recordData[0] & 0x01) != 0;
                        break;

                    default:
                        // Unknown records are skipped by their declared size so later records are
                        // still found.
                        length = reader.ReadRecordSize();
                        if (length != 0)
                        {
                            reader.Seek(length);
                        }
                        else
                        {
                            // A zero size skips nothing; after more than 1000 such records reading
                            // ends early rather than looping indefinitely.
                            errorCode++;
                            if(errorCode > 1000) return; //出错了，停止读取
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Payload layout used here: four skipped bytes, a flag byte at offset 4 (bit 0 is
        /// discardImageEditData), then Int32 values at 5 and 9 for the default image DPI and the
        /// accuracy version.
        /// </summary>
        private void ReadBrtWbProp14()
        {
            recordData = this.reader.ReadRecordData();
            WorkbookSettings settings = workbook.Settings;
            int index = 4;
            settings.discardImageEditData = (recordData[index] & 0x01) != 0;
            index++;
            settings.defaultImageDpi = BitConverter.ToInt32(recordData, index);
            index += 4;
            settings.accuracyVersion = BitConverter.ToInt32(recordData, index);
        }

        private void ReadModelTable()
        {
            // The table is added to DataModel.Tables before its fields are filled, so it stays in
            // the collection even if string parsing throws partway.
            recordData = this.reader.ReadRecordData();
            var initial = new DataModels.DataModelTable();
            this.workbook.DataModel.Tables.Add(initial);
            // Strings start after four skipped bytes; GetString advances index past each string,
            // so the three reads take consecutive fields.
            var index = 4;
            initial._Id = XlsbHelper.GetString(recordData, ref index);
            initial._Name = XlsbHelper.GetString(recordData, ref index);
            initial._ConnectionName = XlsbHelper.GetString(recordData, ref index);
        }

        private void ReadModelRelationship()
        {
            // Four consecutive strings from offset 4 give the from table, from column, to table
            // and to column of the relationship.
            recordData = this.reader.ReadRecordData();
            var num = 4;
            var initial = new DataModels.DataModelRelationship();
            this.workbook.DataModel.Relationships.Add(initial);
            initial._fromTable = XlsbHelper.GetString(recordData, ref num);
            initial._fromColumn = XlsbHelper.GetString(recordData, ref num);
            initial._toTable = XlsbHelper.GetString(recordData, ref num);
            initial._toColumn = XlsbHelper.GetString(recordData, ref num);
        }

        /// <summary>
        /// The most recent time grouping; ReadModelTimeGroupingCalcCol attaches the calculated
        /// columns that follow it in the stream to this object.
        /// </summary>
        DataModels.ModelTimeGrouping g;

        private void ReadModelTimeGrouping()
        {
            this.recordData = this.reader.ReadRecordData();
            var num = 4;
            // Replacing g here means later calculated-column records belong to this grouping until
            // another grouping record appears.
            this.g = new DataModels.ModelTimeGrouping();
            this.workbook.DataModel.ModelTimeGroupings.Add(this.g);
            this.g.tableName = XlsbHelper.GetString(this.recordData, ref num);
            this.g.columnName = XlsbHelper.GetString(this.recordData, ref num);
            this.g.columnId = XlsbHelper.GetString(this.recordData, ref num);
        }

        private void ReadModelTimeGroupingCalcCol()
        {
            this.recordData = this.reader.ReadRecordData();
            var num = 4;
            var initial = new DataModels.ModelCalculatedTimeColumn();
            // When no grouping record came first, g is null and the column is parsed but not
            // attached anywhere.
            if (this.g != null)
                this.g.columns.Add(initial);
            // The byte at offset 4 packs bit 0 as isSelected and bits 1–5 as the content type;
            // e.g. 0x07 gives isSelected true and content type (0x07 >> 1) & 31 = 3.
            initial.isSelected = (this.recordData[num] & 1) != 0;
            initial.contentType = (DataModels.ModelTimeGroupingContentType)((this.recordData[num] >> 1) & 31);
            // Skips the two flag bytes so the column name starts at offset 6.
            num += 2;
            initial.columnName = XlsbHelper.GetString(this.recordData, ref num);
            initial.columnId = XlsbHelper.GetString(this.recordData, ref num);
        }

        private void ReadBrtCalcFeature()
        {
            recordData = this.reader.ReadRecordData();
            var initial = 4;
            // ReadString does not advance initial, so only the single string at offset 4 is read
            // and registered as a calculation feature.
            var str = XlsbHelper.ReadString(recordData, initial);
            this.workbook.m_settings.InnerFormulaSettings.AddCalcFeature(str);
        }

        private void ReadBrtAbsPath15()
        {
            recordData = this.reader.ReadRecordData();
            workbook.AbsolutePath = XlsbHelper.ReadString(recordData, 0);
        }

        private void ReadBrtFileSharingIso()
        {
            recordData = this.reader.ReadRecordData();
            WriteProtection wp = workbook.Settings.WriteProtection;
            int offset = 0;
            // Layout: Int32 spin count, Int16 read-only flag, user string, then a length-prefixed
            // hash, a length-prefixed salt and the algorithm name.
            wp.AlgorithmInfo.SpintCount = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            wp.RecommendReadOnly = BitConverter.ToInt16(recordData, offset) != 0;
            offset += 2;
            wp._user = XlsbHelper.ReadString(recordData, offset);
            // Advances past the user string as a 4-byte length plus two bytes per character; e.g.
            // user "Ann" moves offset forward 4 + 6 = 10 bytes, and a null user moves it 4.
            offset += 4 + (wp._user != null ? wp._user.Length * 2 : 0);

            int count = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            // Rejects a negative or oversized hash length with a CellsException before allocating
            // or copying.
            CheckLength(recordData, offset, count);
            byte[] info = new byte[count];
            Array.Copy(recordData, offset, info, 0, count);
            offset += count;
            wp.AlgorithmInfo.HashValue = info;
            
            // The salt length follows the hash bytes directly; the algorithm name after the salt
            // is the last field read.
            count = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            CheckLength(recordData, offset, count);
            info = new byte[count];
            Array.Copy(recordData, offset, info, 0, count);
            offset += count;
            wp.AlgorithmInfo.SaltValue = info;
            wp.AlgorithmInfo.AlgorithmName = XlsbHelper.ReadString(recordData, offset);
        }

        private void ReadWorkbookProtectionIso()
        {
            recordData = this.reader.ReadRecordData();
            WorksheetCollection sheets = workbook.Worksheets;
            // The lock flags sit at offset 8, after the two Int32 spin counts read below.
            int offset = 8;
            bool lockStructure = (recordData[offset] & 0x01) != 0;
            bool lockWindows = (recordData[offset] & 0x02) != 0;
            bool lockRevision = (recordData[offset] & 0x04) != 0;
            // When no lock bit is set the record is ignored and the workbook protection stays
            // unchanged.
            if (lockStructure || lockWindows || lockRevision)
            {
                WorkbookProtection wb = sheets.Protection;
                wb.m_LockStructure = lockStructure;
                wb.m_LockWindows = lockWindows;
                wb.m_LockRevision = lockRevision;

                offset = 0;
                // The two Int32 values at offsets 0 and 4 are passed to ReadEncrypterInfo as the
                // spin counts for the book and revision blocks.
                int bookCount = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                int revCount = BitConverter.ToInt32(recordData, offset);
                offset += 4;

                offset += 2; // Don't know what they are.

                // The book block is read only for structure or window locks; when it is skipped,
                // the revision block is read from offset 10 instead of following the book block.
                if (lockStructure || lockWindows)
                {
                    Aspose.Cells.Encryption.EncrypterInfo info = new Aspose.Cells.Encryption.EncrypterInfo();
                    offset = ReadEncrypterInfo(info, this.recordData, offset, bookCount);
                    // ReadEncrypterInfo leaves info untouched for an empty hash, so only a block
                    // that actually carried a hash replaces _AlgorithmInfo.
                    if (info.HashValue != null)
                    {
                        wb._AlgorithmInfo = info;
                    }
                }
                if (lockRevision)
                {
                    Aspose.Cells.Encryption.EncrypterInfo revInfo = new Aspose.Cells.Encryption.EncrypterInfo();
                    // Uses the offset returned from the book block, so the revision block is
                    // parsed right after it.
                    offset = ReadEncrypterInfo(revInfo, this.recordData, offset, revCount);
                    if (revInfo.HashValue != null)
                    {
                        wb._revAlgorithmInfo = revInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the encrypter info.
        /// </summary>
        /// <param name="recordData">The xlsb data.</param>
        /// <param name="offset">The offset.</param>
        internal static int ReadEncrypterInfo(Aspose.Cells.Encryption.EncrypterInfo info, byte[] recordData, int offset, int count)
        {
            // Block layout: Int32 hash length, hash bytes, Int32 salt length, salt bytes,
            // algorithm name string; returns the offset just past the block.
            int hashValueLen = BitConverter.ToInt32(recordData, offset);
            offset += 4;

            if (hashValueLen == 0)
            {
                // An empty hash returns offset + 8 past the length field without filling info;
                // e.g. a length at offset 10 yields 22.
                return offset + 8;
            }

            // For example, with the length at offset 10 and a 64-byte hash, the hash spans 14–77,
            // the salt length sits at 78, and the salt starts at 82.
            CheckLength(recordData, offset, hashValueLen);
            byte[] hashValue = new byte[hashValueLen];
            Array.Copy(recordData, offset, hashValue, 0, hashValueLen);
            offset += hashValueLen;
            int saltValueLen = BitConverter.ToInt32(recordData, offset);
            offset += 4;

            CheckLength(recordData, offset, saltValueLen);
            byte[] saltValue = new byte[saltValueLen];
            Array.Copy(recordData, offset, saltValue, 0, saltValueLen);
            offset += saltValueLen;
            string algName = XlsbHelper.GetString(recordData, ref offset);

            info.AlgorithmName = algName;
            // The caller's spin count is stored here because this block carries none of its own.
            info.SpintCount = count;
            info.HashValue = hashValue;
            info.SaltValue = saltValue;
            return offset;
        }

        private static void CheckLength(byte[] data, int offset, int count)
        {
            // Compares count with data.Length - offset instead of offset + count so a large count
            // cannot overflow; e.g. 20 bytes, offset 16, count 8 throws because 8 > 4.
            if (count < 0 || offset < 0 || count > data.Length - offset)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid record length in the xlsb workbook.");
            }
        }

        private void ReadWorkbookProtection()
        {
            recordData = this.reader.ReadRecordData();
            WorksheetCollection sheets = workbook.Worksheets;
            // Two 16-bit password hashes at offsets 0 and 2, then the lock flag byte at offset 4.
            ushort bookPassword = BitConverter.ToUInt16(recordData, 0);
            ushort revPassword = BitConverter.ToUInt16(recordData, 2);
            bool lockStructure = (recordData[4] & 0x01) != 0;
            bool lockWindows = (recordData[4] & 0x02) != 0;
            bool lockRevision = (recordData[4] & 0x04) != 0;
            if (lockStructure || lockWindows || lockRevision)
            {
                WorkbookProtection wb = sheets.Protection;
                wb.m_LockStructure = lockStructure;
                wb.m_LockWindows = lockWindows;
                // A hash from the Iso protection record takes precedence: the 16-bit book hash is
                // applied only when no such hash has been stored yet.
                if (wb._AlgorithmInfo == null || wb._AlgorithmInfo.HashValue == null)
                {
                    wb.HashPassword = bookPassword;
                }
                wb.m_LockRevision = lockRevision;
                // Likewise the revision hash is stored in a new EncrypterInfo only when no
                // revision hash is present already.
                if (wb._revAlgorithmInfo == null || wb._revAlgorithmInfo.HashValue == null)
                {
                    wb._revAlgorithmInfo = new Aspose.Cells.Encryption.EncrypterInfo();
                    wb._revAlgorithmInfo.HashPassword = revPassword;
                }
            }
        }

        private void ReadTimelineCacheID()
        {
            this.recordData = this.reader.ReadRecordData();
            var num = 4;
            // The relationship id string at offset 4 is later used to locate this cache's part.
            var str = XlsbHelper.ReadString16(this.recordData, num);
            var caches = this.workbook.Worksheets.PivotCaches;
            Pivot.PivotCache cache = new Pivot.PivotCacheImp(caches);
            cache.isExcel2003Compatible = false;
            cache.Uri = "{876F7934-8845-4945-9796-88D515C7AA90}";
            // The cache takes the current _maxCacheId and advances it; e.g. with _maxCacheId 5 the
            // cache gets id 5 and the counter becomes 6.
            cache.Id = caches._maxCacheId++;
            caches.AddRead(cache);
            var dataPivotCache = new Aspose.Cells.OpenXML.DataPivotCache(cache);
            dataPivotCache.DefRelIdInWorkbook = str;
            // Registered in the import data so the cache part can later be resolved through
            // DefRelIdInWorkbook.
            this.xlsbReader._impData._pivotCacheList.Add(dataPivotCache);
        }

        private void ReadSlicerCachesPivotCacheId()
        {
            this.recordData = this.reader.ReadRecordData();
            var num = 4;
            // Parsed the same way as ReadTimelineCacheID: a relationship id at offset 4 and a
            // cache with the next generated id.
            var str = XlsbHelper.ReadString16(this.recordData, num);
            var caches = this.workbook.Worksheets.PivotCaches;
            Pivot.PivotCache cache = new Pivot.PivotCacheImp(caches);
            cache.isExcel2003Compatible = false;
            cache.Uri = "{876F7934-8845-4945-9796-88D515C7AA90}";
            cache.Id = caches._maxCacheId++;
            caches.AddRead(cache);
            var dataPivotCache = new Aspose.Cells.OpenXML.DataPivotCache(cache);
            dataPivotCache.DefRelIdInWorkbook = str;
            this.xlsbReader._impData._pivotCacheList.Add(dataPivotCache);
        }

        private void ReadPivotCaches()
        {
            recordData = this.reader.ReadRecordData();
            // Payload: Int32 cache id at offset 0, then the relationship id string from offset 4.
            int pivotCacheID = BitConverter.ToInt32(recordData, 0);
            int offset = 4;
            string rId = XlsbHelper.GetString(recordData, ref offset);
            Pivot.PivotCacheCollection pcs = workbook.Worksheets.PivotCaches;
            Pivot.PivotCache cache = new Pivot.PivotCacheImp(pcs);
            pcs.AddRead(cache);
            Aspose.Cells.OpenXML.DataPivotCache dpc = new Aspose.Cells.OpenXML.DataPivotCache(cache);
            cache.Id = pivotCacheID;
            // Keeps _maxCacheId at least as large as any id read; e.g. ids 3 then 7 leave it at 7
            // if it was smaller.
            if (pivotCacheID > pcs._maxCacheId)
            {
                pcs._maxCacheId = pivotCacheID;
            }
            dpc.DefRelIdInWorkbook = rId;
            this.xlsbReader._impData._pivotCacheList.Add(dpc);
        }

        private void ReadOleSize()
        {
            recordData = this.reader.ReadRecordData();
            // The range stored from offset 0 becomes the worksheet collection's OleSize.
            this.sheets.OleSize = XlsbHelper.ReadRef(recordData, 0);
        }

        private void ReadName()
        {
            recordData = this.reader.ReadRecordData();
            Name name = new Name(this.sheets);
            // Only the low 16 bits of the Int32 at offset 0 are kept as the name flags.
            name.Grbit = (ushort)BitConverter.ToInt32(recordData, 0);
            name.KeyShort = recordData[4];
            // The stored sheet index is shifted up by one: a stored 0 becomes 1 and a stored -1
            // becomes 0.
            name.SheetIndex = BitConverter.ToInt32(recordData, 5) + 1;
            int offset = 9;
            string bName = XlsbHelper.GetString(recordData, ref offset);
            // Type is derived from the Grbit set above, so the flags must be assigned before this
            // check.
            if (name.Type == NameType.BuiltIn)
            {
                name.SetBuiltInName(bName);
            }
            // Falls back to the raw name string when SetBuiltInName (or its absence) left no
            // internal text.
            if (name.GetInternalText() == null)
            {
                name.SetInternalText(bName);
            }
            // A record too short for the two formula length fields stops here, and the name is not
            // added to the collection.
            if (offset + 8 > this.recordData.Length)
            {
                return;
            }

            int len = BitConverter.ToInt32(this.recordData, offset);
            // The long cast keeps offset + len + 8 from overflowing; a bad length also returns
            // without adding the name.
            if (len < 0 || (long)offset + len + 8 > recordData.Length)
            {
                return;
            }
            // The extra-data length sits right after the formula bytes, at offset + 4 + len.
            int extLen = BitConverter.ToInt32(this.recordData, offset + 4 + len);
            if (extLen < 0 || (long)offset + len + 8 + extLen > recordData.Length)
            {
                return;
            }
            // Copies both length fields with their data as one block; e.g. len 7 and extLen 0 copy
            // 15 bytes.
            name.BinaryFormula = new byte[len + extLen + 8];
            Array.Copy(recordData, offset, name.BinaryFormula, 0, len + 8 + extLen);
            if (name.BinaryFormula.Length == 8)
            {
                // When both lengths are zero only the 8 length bytes were copied, so the name is
                // stored with no formula.
                name.BinaryFormula = null;
            }
            offset += len + 8 + extLen;
            name.Comment = XlsbHelper.GetString(recordData, ref offset);
            // Four more strings follow only for names flagged as procedures that are not macros.
            if (name.IsProc && !name.IsMacro)
            {
                name.CustMenu = XlsbHelper.GetString(recordData, ref offset);
                name.Desc = XlsbHelper.GetString(recordData, ref offset);
                name.HelpToptic = XlsbHelper.GetString(recordData, ref offset);
                name.StatusText = XlsbHelper.GetString(recordData, ref offset);
            }
            this.sheets.m_Names.InnerAddName(name, false);
        }

        private void ReadExternals()
        {
            // Skips one byte after the group's opening id, then clears both lists so they hold
            // only what this group lists.
            reader.Seek(1);
            this.workbook.Worksheets.SupbookList.Clear();
            sheets.ExternSheets.Clear();
            var supbookList = this.workbook.Worksheets.SupbookList;
            // The most recent supbook; extern-name records attach to it, so their order in the
            // stream matters.
            SupbookData supbook = null;
            var hasInternal = false;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 0x162:
                        reader.Seek(1);
                        // The closing id 0x162 triggers FixExternalSheets, which adds an internal
                        // supbook if none was listed and refs for unreferenced sheets.
                        this.FixExternalSheets(supbookList, hasInternal);
                        return;

                    case 0x163:
                        this.recordData = this.reader.ReadRecordData();
                        var str = XlsbHelper.ReadString(recordData, 0);
                        supbook = new SupbookData(SupbookType.External);
                        supbookList.Add(supbook);
                        // Hashtable.Add throws if the same source string appears twice.
                        this.supBookSrcs.Add(str, supbook);
                        break;

                    case 0x165:
                        reader.Seek(1);
                        hasInternal = true;
                        supbook = new SupbookData(SupbookType.Internal);
                        supbookList.Add(supbook);
                        // Remembers the index of the internal supbook so sheet references can
                        // point at it.
                        sheets.InternalSupbook = supbookList.Count - 1;
                        break;

                    case 0x166:
                        reader.Seek(1);
                        supbook = new SupbookData(SupbookType.Same);
                        supbookList.Add(supbook);
                        break;

                    case 0x29B:
                        reader.Seek(1);
                        supbook = new SupbookData(SupbookType.AddIn);
                        supbookList.Add(supbook);
                        break;

                    case 0x169:
                        recordData = this.reader.ReadRecordData();
                        string name = XlsbHelper.ReadString(recordData, 0);
                        ExternName externName = new ExternName(supbook);
                        externName.Name = name;
                        // A name read before any supbook record is built but not stored.
                        if (supbook != null)
                        {
                            supbook.ExternNameList.Add(externName);
                        }
                        break;

                    case 0x16a:
                        ReadExternalSheets();
                        break;

                    default:
                        // Unknown records inside the group are skipped by their size.
                        length = reader.ReadRecordSize();
                        this.reader.Seek(length);
                        break;
                }
            }
        }

        private void FixExternalSheets(SupbookCollection supbookList, bool hasInternal)
        {
            // Ensures an internal supbook exists, appending one at the end when the group listed
            // none.
            if (!hasInternal)
            {
                var supbook = new SupbookData(SupbookType.Internal);
                supbookList.Add(supbook);
                sheets.InternalSupbook = supbookList.Count - 1;
            }

            var internalSupbook = sheets.InternalSupbook;
            ExternalSheetCollection esCollection = sheets.ExternSheets;
            var count = esCollection.Count;
            // One flag per current sheet, so the sheets bound earlier in the stream decide how
            // many refs can be added.
            var flag2 = new bool[sheets.Count];
            for (var i = 0; i < count; i++)
            {
                ExternalSheet sheet = esCollection[i];
                // Only refs to a single sheet in the internal supbook count; a range such as 0..2
                // marks nothing.
                if (sheet.SupbookIndex == internalSupbook && sheet.FirstSheet == sheet.LastSheet && sheet.FirstSheet < sheets.Count && (sheet.FirstSheet >= 0))
                {
                    flag2[(int)sheet.FirstSheet] = true;
                }
            }
            for (var j = 0; j < flag2.Length; j++)
            {
                if (!flag2[j])
                {
                    // Example: with three sheets and only an internal ref for sheet 0, refs (1,1)
                    // and (2,2) are appended.
                    sheets.ExternSheets.AddREF((ushort)sheets.InternalSupbook, (ushort)j, (ushort)j);
                }
            }
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadExternalSheets()
        {
            recordData = this.reader.ReadRecordData();
            // Int32 entry count at offset 0, followed by 12-byte entries of supbook index, first
            // sheet and last sheet.
            int count = BitConverter.ToInt32(recordData, 0);
            for (int i = 0; i < count; i++)
            {
                int supbookIndex = BitConverter.ToInt32(recordData, 4 + i * 12);
                int firstSheet = BitConverter.ToInt32(recordData, 8 + i * 12);
                int lastSheet = BitConverter.ToInt32(recordData, 12 + i * 12);
                // The ushort casts wrap negative values; e.g. -1 is stored as 65535.
                sheets.ExternSheets.AddREF((ushort)supbookIndex, (ushort)firstSheet, (ushort)lastSheet);
            }
        }

        internal void ReadBrtCalcProp()
        {
            // Layout used: calc id Int32 at 0, mode byte at 4, iteration count Int32 at 8, max
            // change double at 12 and the flag word at 24.
            recordData = this.reader.ReadRecordData();
            int offset = 0;
            //HaveIterations;NoCalcOnLoad;CalcCompleted;CalcOnSave;ConcurrentCalc;
            int flags = BitConverter.ToInt16(recordData, 24);
            FormulaSettings formulaSetting = this.workbook.m_settings.InnerFormulaSettings;
            // Example: flags 0x0025 turn on calculate-on-open, iterative calculation and
            // calculate-on-save; with bits 0x0002 and 0x0008 clear it also sets R1C1 style and
            // precision-as-displayed.
            if ((flags & 0x0001) != 0)
            {
                formulaSetting.InnerCalculateOnOpen = true;
            }
            else
            {
                formulaSetting.InnerCalculateOnOpen = false;
                // The calculation id is kept only when calculate-on-open is off.
                int calcID = BitConverter.ToInt32(recordData, offset);
                formulaSetting.CalculationId = Aspose.Cells.OpenXML.OpenXMLUtil.CvtToString(calcID);
            }
            offset += 4;

            // Mode values other than 0, 1 and 2 leave CalculationMode unchanged.
            switch (recordData[offset])
            {
                case 0:
                    formulaSetting.CalculationMode = CalcModeType.Manual;
                    break;

                case 1:
                    formulaSetting.CalculationMode = CalcModeType.Automatic;
                    break;

                case 2:
                    formulaSetting.CalculationMode = CalcModeType.AutomaticExceptTable;
                    break;
            }
            offset += 4;
            if ((flags & 0x0004) != 0)
            {
                formulaSetting.EnableIterativeCalculation = true;
                formulaSetting.MaxIteration = BitConverter.ToInt32(recordData, offset);
                formulaSetting.MaxChange = BitConverter.ToDouble(recordData, offset + 4);
            }
            else
            {
                formulaSetting.EnableIterativeCalculation = false;
            }
            offset += 12;
            // These two options are set when their bit is clear; like the later flags they are
            // only ever set to true here, never reset.
            if ((flags & 0x0002) == 0)
            {
                formulaSetting.IsR1C1ReferenceStyle = true;
            }
            if ((flags & 0x0008) == 0)
            {
                formulaSetting.PrecisionAsDisplayed = true;
            }
            if ((flags & 0x0020) != 0)
            {
                formulaSetting.CalculateOnSave = true;
            }
            if ((flags & 0x0040) != 0)
            {
                formulaSetting.EnableConcurrentCalculation = true;
            }
            if ((flags & 0x0100) != 0)
            {
                formulaSetting.ForceFullCalculation = true;
            }
        }

        internal void ReadBrtFileSharing()
        {
            recordData = this.reader.ReadRecordData();
            WriteProtection wp = workbook.Settings.WriteProtection;
            // Byte 0 equal to 1 recommends read-only; the 16-bit hash at offset 2 and the user
            // string at offset 4 follow.
            wp.RecommendReadOnly = recordData[0] == 0x1;
            wp.HashPassword = BitConverter.ToUInt16(recordData, 2);
            wp._user = XlsbHelper.ReadString(recordData, 4);
        }

        internal void ReadWbProp()
        {
            Aspose.Cells.OpenXML.DataKeepBook dataKeepBooks = this.workbook.OpenXMLKeepData.BookData;
            recordData = this.reader.ReadRecordData();
            // Date1904 is only switched on here; a clear bit leaves the existing setting as it is.
            if ((recordData[0] & 0x01) != 0)
            {
                workbook.Settings.Date1904 = true;
            }
            workbook.Settings.RemovePersonalInformation = (recordData[0] & 0x08) != 0;
            UpdateLinksType linkType = UpdateLinksType.UserSet;
            // The low two bits of byte 1 choose the update-links mode; value 3 falls back to
            // UserSet.
            switch (recordData[1] & 0x03)
            {
                case 0x00:
                    linkType = UpdateLinksType.UserSet;
                    break;

                case 0x01:
                    linkType = UpdateLinksType.Never;
                    break;

                case 0x02:
                    linkType = UpdateLinksType.Always;
                    break;
            }
            workbook.Settings.UpdateLinksType = linkType;
            workbook.Settings.HidePivotFieldList = (recordData[1] & 0x04) != 0;
            dataKeepBooks.PublishItems = ((recordData[1] & 0x08) >> 3) != 0;
            int themeVersion = BitConverter.ToInt32(recordData, 4);
            // A zero theme version leaves DefaultThemeVersion unset; otherwise it is stored as its
            // decimal string.
            if (themeVersion != 0)
            {
                dataKeepBooks.DefaultThemeVersion = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(themeVersion);
            }
            int offset = 8;
            // The code name string starts at offset 8 and is applied only when non-empty.
            string codeName = XlsbHelper.GetString(recordData, ref offset);
            if (codeName != null && codeName.Length > 0)
                this.workbook.Worksheets.CodeName = codeName;
        }

        internal void ReadBookViews()
        {
            // Skips one byte after the group's opening id before reading the views.
            reader.Seek(1);
            WorkbookView view = null;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 0x9E:
                        // The first view record fills the existing SelectedView; each later one
                        // creates a new view and appends it to _views.
                        if (view == null)
                        {
                            view = this.workbook.Settings.SelectedView;
                        }
                        else
                        {
                            view = new WorkbookView();
                            this.workbook.Settings._views.Add(view);
                        }
                        recordData = this.reader.ReadRecordData();
                        int offset = 0;
                        // Seven consecutive Int32 fields from offset 0: left, top, width, height,
                        // tab width, first visible tab and active tab; the flag byte follows at
                        // offset 28.
                        view.m_WindowLeft = BitConverter.ToInt32(recordData, offset);
                        offset += 4;
                        view.m_WindowTop = BitConverter.ToInt32(recordData, offset);
                        offset += 4;
                        view.m_WindowWidth = BitConverter.ToInt32(recordData, offset);
                        offset += 4;
                        view.m_WindowHeight = BitConverter.ToInt32(recordData, offset);
                        offset += 4;
                        view.m_tabWidth = BitConverter.ToInt32(recordData, offset);
                        offset += 4;
                        view.m_FirstVisibleTab = BitConverter.ToInt32(recordData, offset);
                        offset += 4;
                        view.m_activeTab = BitConverter.ToInt32(recordData, offset);
                        if (view.m_activeTab < 0)
                        {
                            // A negative active tab is clamped to 0.
                            view.m_activeTab = 0;
                        }
                        offset += 4;
                        // Bit 0x01 of the flag byte marks the window hidden; bits 0x04 to 0x20
                        // give the minimized, scroll bar and sheet-tab options.
                        view.m_Visibility = (recordData[offset] & 0x01) == 0 ? VisibilityType.Visible : VisibilityType.Hidden;
                        view.m_isMinimized = (recordData[offset] & 0x04) != 0;
                        view.m_showHScrollBar = (recordData[offset] & 0x08) != 0;
                        view.m_showVScrollBar = (recordData[offset] & 0x10) != 0;
                        view.m_IsSheetTabsShown = (recordData[offset] & 0x20) != 0;
                        break;

                    case 0x88:
                        reader.Seek(1);
                        return;

                    default:
                        // Unknown records inside the group are skipped by their size.
                        length = reader.ReadRecordSize();
                        if (length != 0)
                        {
                            reader.Seek(length);
                        }
                        break;
                }
            }
        }

        internal void ReadBrtUserBookView()
        {
            this.recordData = this.reader.ReadRecordData();
            CustomWorkbookView view = new CustomWorkbookView();
            this.sheets.CViews.Add(view);
            int offset = 0;
            view.Left = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            // The record stores right and bottom edges, turned into sizes here; e.g. left 100 and
            // right 900 give width 800.
            view.Width = BitConverter.ToInt32(this.recordData, offset) - view.Left;
            offset += 4;
            view.Top = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            view.Height = BitConverter.ToInt32(this.recordData, offset) - view.Top;
            offset += 4;
            view.ActiveTabId = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            view.SheetTabBarWidth = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            // A 16-byte GUID at offset 24, then the Int16 merge interval at 40, the Int32 flag
            // word at 42 and the name at 46.
            byte[] GUID = new byte[16];
            Array.Copy(this.recordData, offset, GUID, 0, 16);
            view.Guid = new Guid(GUID);
            offset += 16;
            view.MergeTimeInterval = BitConverter.ToInt16(this.recordData, offset);
            offset += 2;
            int flags = BitConverter.ToInt32(this.recordData, offset);
            view.IsMinimized = (flags & 0x01) != 0;
            view.DisplayHScrollBar = (flags & 0x02) != 0;
            view.DisplayVScrollBar = (flags & 0x04) != 0;
            view.DisplayTabBar = (flags & 0x08) != 0;
            view.IsMaximized = (flags & 0x10) != 0;
            view.DisplayFormulaBar = (flags & 0x20) != 0;
            view.DisplayStatusBar = (flags & 0x40) != 0;
            // Bits 0x180 choose the comment display; a value of 0x180 matches no case and leaves
            // the property unchanged, as does 0x600 in the object switch below.
            switch (flags & unchecked((int)0x180))
            {
                case 0x00:
                    view.CommentDisplayType = CommentDisplayType.None;
                    break;

                case 0x80:
                    view.CommentDisplayType = CommentDisplayType.Indicator;
                    break;

                case 0x100:
                    view.CommentDisplayType = CommentDisplayType.CommentAndIndicator;
                    break;

                default:
                    break;
            }
            switch (flags & unchecked((int)0x600))
            {
                case 0x00:
                    view.ObjectDisplayType = ObjectDisplayType.All;
                    break;

                case 0x200:
                    view.ObjectDisplayType = ObjectDisplayType.Placeholder;
                    break;

                case 0x400:
                    view.ObjectDisplayType = ObjectDisplayType.None;
                    break;

                default:
                    break;
            }
            view.IsPrintSet = (flags & unchecked((int)0x0800)) != 0;
            view.HiddenRowColumn = (flags & unchecked((int)0x1000)) != 0;
            view.IsAutoUpdated = (flags & unchecked((int)0x2000)) != 0;
            view.AllMergeChanges = (flags & unchecked((int)0x4000)) != 0;
            view.MergeAutomaticChanges = (flags & unchecked((int)0x8000)) != 0;
            view.IsPersonalView = (flags & unchecked((int)0x010000)) != 0;
            offset += 4;
            view.Name = XlsbHelper.ReadString(this.recordData, offset);
        }

        internal void ReadBoundSheets()
        {
            // Skips one byte after the group's opening id, then clears the worksheet collection so
            // only the sheets listed here exist.
            reader.Seek(1);
            EvaHandler.InCreaseOpenCounter(sheets.Workbook);
            this.workbook.Worksheets.Clear();
            int localSheetID = 0;
            // Tracks the largest sheet id seen, starting at 1, so MaxTabId is never below 1.
            int tabId = 1;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 0x9C:
                        this.recordData = this.reader.ReadRecordData();
                        int offset = 4;
                        // Payload: visibility byte at 0, Int32 sheet id at 4, then the
                        // relationship id and sheet name strings from offset 8.
                        int offcialId = BitConverter.ToInt32(this.recordData, offset);
                        offset += 4;
                        string rid = XlsbHelper.GetString(this.recordData, ref offset);
                        string name = XlsbHelper.GetString(this.recordData, ref offset);
                        Worksheet sheet = this.workbook.Worksheets.Add(name);
                        sheet.OpenXMLKeepData = new Aspose.Cells.OpenXML.DataKeepSheet();
                        sheet.TabId = offcialId;
                        if (offcialId > tabId)
                        {
                            tabId = offcialId;
                        }
                        if (recordData[0] == (byte)0x01) //hiden
                        {
                            sheet.SetVisibleOption(false, false);
                        }
                        else if (recordData[0] == (byte)0x02) //vhiden
                        {
                            sheet.SetVisibleOption(false, true);
                        }
                        Aspose.Cells.OpenXML.DataImpWorksheet sheetInfo = new Aspose.Cells.OpenXML.DataImpWorksheet(this.xlsbReader._impData, sheet);
                        sheetInfo.Worksheet = sheet;
                        // Local sheet ids count from 0 in record order and key SheetInfoMap, so
                        // SheetInfoMap.Add throws if the same key is added twice.
                        sheetInfo.LocalSheetId = localSheetID;
                        sheetInfo.SheetId = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(offcialId);
                        sheetInfo.RId = rid;
                        if (string.IsNullOrEmpty(rid))//no rid sheet
                        {
                            sheet.OpenXMLKeepData.NoRid = true;
                        }
                        this.xlsbReader._impData.SheetInfos.Add(sheetInfo);
                        this.xlsbReader._impData.SheetInfoMap.Add(localSheetID, sheetInfo);
                        localSheetID++;
                        break;

                    case 0x90:
                        // The closing id 0x90 publishes the largest sheet id before returning.
                        sheets.MaxTabId = tabId;
                        reader.Seek(1);
                        return;

                    default:
                        // Any other record inside the sheet list aborts loading with a
                        // CellsException.
                        throw new CellsException(ExceptionType.InvalidData, "Invalid workbook setting in the xlsb workbook.");
                }
            }
        }
        #endregion
    }
}
