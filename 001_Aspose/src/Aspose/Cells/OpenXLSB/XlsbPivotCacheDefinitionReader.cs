/*
 * Reads the binary pivot cache definition stream of an XLSB workbook record by record and fills
 * the PivotCache held by the given DataPivotCache: flags, data source, cache fields with their
 * shared items and groups, OLAP hierarchies, KPIs, dimensions, calculated members and calculated
 * items. Read runs the top-level loop, takes each record id and dispatches to a helper. Each
 * helper reads its record body, and for a nested block runs its own loop until the matching end
 * record, then returns control to the loop that called it. All helpers share the reader, id,
 * recordData and length fields, so each call overwrites what the previous one left there. A
 * begin-collection record creates an empty list that later item records append to, so item records
 * must follow their begin record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Collections;
using System.Text;
using Aspose.Cells.Pivot;
using System.IO;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Bzip2;
using Aspose.Cells.Numbers;
using Aspose.Cells.CellsSs;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbPivotCacheDefinitionReader
    {
        /// <summary>
        /// Relationship map handed in by the caller, with DataRelationship values; ReadCacheSource
        /// copies entries from it, and the source-reference helpers pass it to
        /// SheetPivotCacheDataSource.ToRefto. May be null.
        /// </summary>
        Hashtable relMap = null;

        /// <summary>
        /// Only stores references. The cache, the cache collection and the workbook are all reached
        /// through dataCache, so dataCache._cache must already point into a collection that has a
        /// worksheets owner. Nothing is read until Read is called.
        /// </summary>
        internal XlsbPivotCacheDefinitionReader(XlsbReader reader, DataPivotCache dataCache, Hashtable relMap)
        {
            DataCache = dataCache;
            cache = dataCache._cache;
            caches = cache._u_pivotCaches;
            workbook = caches._worksheets.Workbook;
            this.relMap = relMap;
        }

        [CXXRawPointerMember]
        Workbook workbook;

        /// <summary>
        /// Assigned at the start of Read and null before that, so every private reader below
        /// depends on Read having been entered first.
        /// </summary>
        [CXXRawPointerMember]
        XlsbBinaryReader reader;

        [CXXRawPointerMember]
        PivotCache cache;

        [CXXRawPointerMember]
        DataPivotCache DataCache;

        [CXXRawPointerMember]
        PivotCacheCollection caches;

        /// <summary>
        /// Id of the record most recently read. Each nested loop overwrites it, so no loop keeps
        /// the value across a helper call.
        /// </summary>
        int id;
        /// <summary>
        /// Body of the record most recently read. Every helper replaces it, so a caller has to take
        /// all its values out of it before calling another helper that reads a record.
        /// </summary>
        byte[] recordData;
        /// <summary>
        /// Size of the last record that was skipped without being parsed; only used just before the
        /// matching Seek.
        /// </summary>
        int length;
        /// <summary>
        /// Relationship id from the definition record. It stays null unless bit 0x02 of the second
        /// flag byte is set.
        /// </summary>
        internal string rid;
        internal bool IsNotSupported;
        /// <summary>
        /// Created on the first calculated item that carries a formula and then reused, with its
        /// Owner switched to each item in turn.
        /// </summary>
        FormulaBuildRelInfo formulaBuilder;
        /// <summary>
        /// Created by the first worksheet or consolidation range source and reused after that;
        /// ClearSheet is called on it before each reuse.
        /// </summary>
        FormulaParseRelInfo formulaParser;
        /// <summary>
        /// Record count stored in the definition record at offset 17, kept here for the caller.
        /// </summary>
        internal int RecordCount;

        /// <summary>
        /// If the workbook's interrupt monitor reports an interrupt, returns before the reader is
        /// even stored. Otherwise it consumes records until BrtEndPCDefintion and leaves the stream
        /// just past that record.
        /// </summary>
        internal void Read(XlsbBinaryReader binaryReader)
        {
            // Interrupt?
            if (workbook.m_InterruptMonitor.CheckInterrupt()) return;

            reader = binaryReader;

            // The only way out of this loop is the BrtEndPCDefintion case. Every id that has no
            // handler is skipped by its size, so unknown records do not stop the read.
            while(true)
            {
                
                id = reader.ReadRecordId();


                switch (id)
                {
                    // The end record is stepped over by seeking one byte before returning, so the
                    // next reader starts right after the definition block.
                    case (int)RecordNumber.BrtEndPCDefintion:
                        reader.Seek(1);
                        return;
                        
                    // Must come before BrtPCDSource only if the caller relies on rid or
                    // RecordCount; the definition record itself does not depend on any other
                    // record.
                    case (int)RecordNumber.BrtPCDefinition:
                        ReadPivotCacheDefinition();
                        break;
                        
                    // Builds the data source object. ReadBrtPivotCacheConnectionName depends on
                    // it, so the connection-name record has to come after this one.
                    case (int)RecordNumber.BrtPCDSource:
                        ReadCacheSource();
                        break;

                    case (int)RecordNumber.BrtPivotCacheConnectionName:
                        ReadBrtPivotCacheConnectionName();
                        break;

                    // Replaces the field list with an empty one, dropping any fields added
                    // earlier, and skips the body of the begin record. The BrtPCDField records
                    // that follow then append to it in order.
                    case (int)RecordNumber.BrtBeginPCDFields:
                        {
                            cache._PivotCacheFields = new ArrayList();

                            length = reader.ReadRecordSize();
                            reader.Seek(length);
                            break;
                        }
                        
                    case (int)RecordNumber.BrtPCDField:
                        ReadCacheField();;
                        break;

                    // Creates the hierarchy list that ReadPCDHierarchy appends to. A hierarchy
                    // record that arrives before this begin record has no list to join.
                    case (int)RecordNumber.BrtBeginPCDHierarchies:
                        cache._CacheHierarchies = new List<PivotCacheHierarchy>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;

                    case (int)RecordNumber.BrtBeginPCDHierarchy:
                        this.ReadPCDHierarchy();
                        break;
                    // Same begin-then-items pattern: the KPI list is created here, and each
                    // BrtPCDKPI handled by ReadKpi appends one entry.
                    case (int)RecordNumber.BrtBeginPCDKPIs:
                        cache._olapKpis = new List<PivotOlapKpi>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    case (int)RecordNumber.BrtPCDKPI:
                        this.ReadKpi();
                        break;
                    // Creates the list that ReadCalculatedMember adds to, one member per
                    // BrtBeginPCDCalcMem block.
                    case (int)RecordNumber.BrtBeginPCDCalcMems:
                        cache._olapCalculatedMembers = new List<PivotOlapCalculatedMember>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    case (int)RecordNumber.BrtBeginPCDCalcMem:
                        ReadCalculatedMember();
                        break;
                    // Creates the dimension list that each BrtPCDDim record is added to by
                    // ReadDimension.
                    case (int)RecordNumber.BrtBeginPCDDims:
                        cache._olapDimensions = new List<PivotOlapDimension>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    case (int)RecordNumber.BrtPCDDim:
                        ReadDimension();
                        break;
                    // Measure groups and OLAP maps do not need a begin record here, because their
                    // readers create the list themselves on the first item.
                    case (int)RecordNumber.BrtBeginPCDMGroup:
                        ReadMeasureGroup();
                        break;
                    case (int)RecordNumber.BrtBeginPCDMFMap:
                        ReadOlapMap();
                        break;
                    // The uid record body is stored as raw bytes, without being parsed.
                    case (int)RecordNumber.BrtUid:
                        recordData = reader.ReadRecordData();
                        cache._uid = recordData;
                        break;
                    case (int)RecordNumber.BrtBeginPCDCalcItems:
                        ReadCalculatedItem();
                        break;
                    case (int)RecordNumber.BrtBeginPCD14:
                        this.ReadBrtBeginPCD14();
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;

                }

            }

        }

        /// <summary>
        /// Applies only when the cache's data source is External; any other type just consumes the
        /// record. The connection name is read as a string starting at byte 4.
        /// </summary>
        private void ReadBrtPivotCacheConnectionName()
        {
            recordData = reader.ReadRecordData();
            if (DataCache._cache._DataSource.Type != PivotTableSourceType.External)
                return;
            var srcObj = (ExternalPivotCacheDataSource)DataCache._cache._DataSource;
            if (srcObj != null)
            {
                int p = 4;
                srcObj.X14ConnectionName = XlsbHelper.ReadString(recordData, p);
            }
        }

        /// <summary>
        /// Layout: byte 0 holds option bits, the solve order is at 4, the isSet byte is at 8, and
        /// the strings start at 12. Name and MDX are always present. The optional member name,
        /// hierarchy and parent follow under bits 0x01, 0x02 and 0x04, in that fixed order, because
        /// each GetString moves p past the string it reads.
        /// </summary>
        private void ReadCalculatedMember()
        {
            recordData = reader.ReadRecordData();
            var omc = new PivotOlapCalculatedMember();
            cache._olapCalculatedMembers.Add(omc);
            int flag = recordData[0];
            int p = 4;
            omc.solveOrder = BitConverter.ToInt32(recordData, p);
            p += 4;
            omc.isSet = recordData[p] == 1;
            p += 4;
            omc.name = XlsbHelper.GetString(recordData, ref p);
            omc.mdx = XlsbHelper.GetString(recordData, ref p);
            if ((flag & 0x01) != 0)
            {
                omc.memberName = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x02) != 0)
            {
                omc.hierarchy = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x04) != 0)
            {
                omc.parent = XlsbHelper.GetString(recordData, ref p);
            }

            // headerIndex is both the header slot and the column within the current row, and
            // rowIndex starts at -1 so that the first row marker moves it to row 0. For example,
            // two header items fill headers[0] and headers[1]. A row marker then resets to column
            // 0 of row 0, and the next two row items go into rows[0][0] and rows[0][1].
            int headerIndex = 0;
            int rowIndex = -1;
            while (true)
            {

                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndPCDCalcMem:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginPCDCalcHierTuple:
                        this.ReadCalculatedMember14(omc);
                        break;
                    // Row count at offset 4 and header count at offset 8. Both arrays are sized
                    // here, so header and row item records have to come after this record inside
                    // the member.
                    case (int)RecordNumber.BrtBeginTupleSetShared:
                        recordData = reader.ReadRecordData();
                        int rccount = BitConverter.ToInt32(recordData, 4);
                        int hcount = BitConverter.ToInt32(recordData, 8);
                        omc.rows = new TupleSetRowItem[rccount][];
                        for (int i = 0; i < rccount; i++)
                            omc.rows[i] = new TupleSetRowItem[hcount];
                        omc.headers = new TupleSetHeader[hcount];
                        break;
                    case (int)RecordNumber.BrtSXTupleSetHeaderItem:
                        this.ReadBrtSXTupleSetHeaderItem(omc, headerIndex);
                        headerIndex++;
                        break;
                    // Starts a new tuple row: moves to the next row index and goes back to column
                    // 0.
                    case (int)RecordNumber.BrtBeginPCDCalcHierTupleSharedCalcHierTuple:
                        headerIndex = 0;
                        rowIndex++;
                        break;
                    case (int)RecordNumber.BrtSXTupleSetRowItem:
                        this.ReadBrtSXTupleSetRowItem(omc, rowIndex, headerIndex);
                        headerIndex++;
                        break;
                }

            }

        }

        /// <summary>
        /// Records shorter than 5 bytes are consumed but leave the slot null, because the flag byte
        /// at offset 4 would be missing. Otherwise bit 0x01 adds a unique name and bit 0x02 adds a
        /// display name, read in that order from offset 5.
        /// </summary>
        private void ReadBrtSXTupleSetRowItem(PivotOlapCalculatedMember ac, int row, int column)
        {
            recordData = reader.ReadRecordData();
            if (recordData.Length < 5)
                return;
            TupleSetRowItem item = new TupleSetRowItem();
            ac.rows[row][column] = item;
            int p = 4;
            int flag = recordData[p];
            p++;
            if ((flag & 0x01) != 0)
            {
                item.uniqueName = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x02) != 0)
            {
                item.displayName = XlsbHelper.GetString(recordData, ref p);
            }
        }

        /// <summary>
        /// Fills headers[i]. The flag byte is at offset 4 and the strings start at 5: unique name
        /// under bit 0x01, then hierarchy name under bit 0x02.
        /// </summary>
        private void ReadBrtSXTupleSetHeaderItem(PivotOlapCalculatedMember ac, int i)
        {
            recordData = reader.ReadRecordData();
            TupleSetHeader item = new TupleSetHeader();
            ac.headers[i] = item;
            int p = 4;
            int flag = recordData[p];
            p++;
            if ((flag & 0x01) != 0)
            {
                item.uniqueName = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x02) != 0)
            {
                item.hierarchyName = XlsbHelper.GetString(recordData, ref p);
            }
        }

        /// <summary>
        /// Reads the option byte at offset 4, then two strings from offset 5. An empty display
        /// folder or long MDX is stored as null, so later code only has to test one case for
        /// "absent".
        /// </summary>
        private void ReadCalculatedMember14(PivotOlapCalculatedMember ac)
        {
            recordData = reader.ReadRecordData();
            int p = 4;
            ac.Options = recordData[p];
            p++;
            ac.displayFolder = XlsbHelper.GetString(recordData, ref p);
            if (string.IsNullOrEmpty(ac.displayFolder))
                ac.displayFolder = null;
            ac.mdxLong = XlsbHelper.GetString(recordData, ref p);
            if (string.IsNullOrEmpty(ac.mdxLong))
                ac.mdxLong = null;
        }

        /// <summary>
        /// The list is created on the first map. Each record holds two 32-bit ints, a measure group
        /// at 0 and a dimension at 4, stored as read.
        /// </summary>
        private void ReadOlapMap()
        {
            if (cache._olapMaps == null)
            {
                cache._olapMaps = new List<PivotOlapMap>();
            }
            recordData = reader.ReadRecordData();
            PivotOlapMap fdb = new PivotOlapMap();
            cache._olapMaps.Add(fdb);
            fdb.measureGroup = BitConverter.ToInt32(recordData, 0);
            fdb.dimension = BitConverter.ToInt32(recordData, 4);
        }

        /// <summary>
        /// Creates the list on first use. Name and caption are read as consecutive strings starting
        /// at offset 1; byte 0 is not interpreted.
        /// </summary>
        private void ReadMeasureGroup()
        {
            if (cache._olapMeasureGroups == null)
            {
                cache._olapMeasureGroups = new List<PivotOlapMeasureGroup>();
            }
            recordData = reader.ReadRecordData();
            int p;
            PivotOlapMeasureGroup fdb = new PivotOlapMeasureGroup();
            cache._olapMeasureGroups.Add(fdb);
            p = 1;
            fdb.name = XlsbHelper.GetString(recordData, ref p);
            fdb.caption = XlsbHelper.GetString(recordData, ref p);
        }

        /// <summary>
        /// Bit 0 of byte 0 marks a measure dimension. Name, unique name and caption follow as
        /// consecutive strings from offset 1. The list must already exist from BrtBeginPCDDims.
        /// </summary>
        private void ReadDimension()
        {
            recordData = reader.ReadRecordData();
            PivotOlapDimension fdb = new PivotOlapDimension();
            cache._olapDimensions.Add(fdb);
            int p = 0;
            fdb._IsMeasure = (recordData[p] & 1) != 0;
            p++;
            fdb._Name = XlsbHelper.GetString(recordData, ref p);
            fdb._UniqueName = XlsbHelper.GetString(recordData, ref p);
            fdb._Caption = XlsbHelper.GetString(recordData, ref p);
        }

        /// <summary>
        /// Byte 0 is the presence mask. Unique name and caption are always read first. Then come
        /// display folder (1), measure group (2) and parent (4), then the value, which is always
        /// present, then goal (8), status (0x10), trend (0x20), weight (0x40) and time (0x80). For
        /// example, flag 0x09 reads display folder, then value, then goal.
        /// </summary>
        private void ReadKpi()
        {
            recordData = reader.ReadRecordData();
            byte flag = recordData[0];
            PivotOlapKpi kpi = new PivotOlapKpi();
            cache._olapKpis.Add(kpi);
            int p = 1;
            kpi.uniqueName = XlsbHelper.GetString(recordData, ref p);
            kpi.caption = XlsbHelper.GetString(recordData, ref p);
            if ((flag & 1) != 0)
            {
                kpi.displayFolder = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 2) != 0)
            {
                kpi.measureGroup = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 4) != 0)
            {
                kpi.parent = XlsbHelper.GetString(recordData, ref p);
            }
            kpi.value = XlsbHelper.GetString(recordData, ref p);
            if ((flag & 8) != 0)
            {
                kpi.goal = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x10) != 0)
            {
                kpi.status = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x20) != 0)
            {
                kpi.trend = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x40) != 0)
            {
                kpi.weight = XlsbHelper.GetString(recordData, ref p);
            }
            if ((flag & 0x80) != 0)
            {
                kpi.time = XlsbHelper.GetString(recordData, ref p);
            }
        }

        /// <summary>
        /// Reads the hierarchy's 16-bit flags at offset 0. The unbalanced bits 0x200 and 0x800 are
        /// applied only when their companion bits 0x100 and 0x400 are set; otherwise those
        /// properties keep their defaults. Offsets traced: level count at 2, parent set at 6, icon
        /// set at 10, second flag byte at 14, data type at 15, and the first string at 17.
        /// </summary>
        private void ReadBrtBeginPCDHierarchy(PivotCacheHierarchy pivotCacheHierarchy)
        {
            recordData = reader.ReadRecordData();
            int p = 0;
            int f = BitConverter.ToInt16(recordData, p);
            pivotCacheHierarchy.IsMeasure = (f & 1) != 0;
            pivotCacheHierarchy.IsSet = (f & 2) != 0;
            pivotCacheHierarchy.IsAttributeHierarchy = (f & 4) != 0;
            pivotCacheHierarchy.IsMeasuresHierarchy = (f & 8) != 0;
            pivotCacheHierarchy.IsOnlyOneField = (f & 0x10) != 0;
            pivotCacheHierarchy.IsTimeHierarchy = (f & 0x20) != 0;
            pivotCacheHierarchy.IsKeyHierarchy = (f & 0x40) != 0;
            pivotCacheHierarchy.IsAttributeMemberValueTypeKnown = (f & 0x80) != 0;
            if ((f & 0x100) != 0)
            {
                pivotCacheHierarchy.IsUnbalanced = (f & 0x200) != 0;
            }
            if ((f & 0x400) != 0)
            {
                pivotCacheHierarchy.IsUnbalancedGroup = (f & 0x800) != 0;
            }
            pivotCacheHierarchy.IsHidden = (f & 0x1000) != 0;
            p += 2;
            pivotCacheHierarchy.levelCount = BitConverter.ToInt32(recordData, p);
            p += 4;
            pivotCacheHierarchy.parentSet = BitConverter.ToInt32(recordData, p);
            p += 4;
            pivotCacheHierarchy.iconSet = BitConverter.ToInt32(recordData, p);
            p += 4;
            // f is reused here for the second flag byte, which controls the optional strings
            // below.
            f = recordData[p++];
            // The two data-type bytes are always skipped, but they are stored only when bit 0x80
            // of the first flags was set.
            if (pivotCacheHierarchy.IsAttributeMemberValueTypeKnown)
            {
                pivotCacheHierarchy.memberValueDatatype = BitConverter.ToInt16(recordData, p);
            }
            p += 2;
            // Unique name and caption are always present. The optional strings after them follow
            // bits 1, 2, 4, 8, 0x10 and 0x20 of the second flag byte, in that order.
            pivotCacheHierarchy.uniqueName = XlsbHelper.GetString(recordData, ref p);
            pivotCacheHierarchy.caption = XlsbHelper.GetString(recordData, ref p);
            if ((f & 1) != 0)
            {
                pivotCacheHierarchy.dimensionUniqueName = XlsbHelper.GetString(recordData, ref p);
            }
            if ((f & 2) != 0)
            {
                pivotCacheHierarchy.defaultMemberUniqueName = XlsbHelper.GetString(recordData, ref p);
            }
            if ((f & 4) != 0)
            {
                pivotCacheHierarchy.allUniqueName = XlsbHelper.GetString(recordData, ref p);
            }
            if ((f & 8) != 0)
            {
                pivotCacheHierarchy.allCaption = XlsbHelper.GetString(recordData, ref p);
            }
            if ((f & 0x010) != 0)
            {
                pivotCacheHierarchy.displayFolder = XlsbHelper.GetString(recordData, ref p);
            }
            if ((f & 0x20) != 0)
            {
                pivotCacheHierarchy.measureGroup = XlsbHelper.GetString(recordData, ref p);
            }
        }

        /// <summary>
        /// The hierarchy is added to the cache list before its body is parsed. Nested records then
        /// build a tree: group levels, groups inside the current level, and members inside the
        /// current group. The locals groupLevel and group track the current parent, and their end
        /// records clear them, so a group or member record needs its enclosing begin record to have
        /// come first.
        /// </summary>
        private void ReadPCDHierarchy()
        {
            var pivotCacheHierarchy = new PivotCacheHierarchy();
            cache._CacheHierarchies.Add(pivotCacheHierarchy);
            this.ReadBrtBeginPCDHierarchy(pivotCacheHierarchy);
            PivotOlapGroupLevel groupLevel = null;
            PivotOlapGroup group = null;

            while (true)
            {

                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndPCDHierarchy:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginPCDHFieldsUsage:
                        this.ReadFieldsUsage(pivotCacheHierarchy);
                        break;
                    case (int)RecordNumber.BrtBeginPCDHGLevels:
                        // Creates the level list for this hierarchy and skips the begin record's
                        // body; BrtBeginPCDHGLevel then adds to it.
                        pivotCacheHierarchy.groupLevels = new List<PivotOlapGroupLevel>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    case (int)RecordNumber.BrtBeginPCDHGLevel:
                        // A new level becomes the current parent for the group records that
                        // follow, until BrtEndPCDHGLevel clears it.
                        groupLevel = new PivotOlapGroupLevel();
                        pivotCacheHierarchy.groupLevels.Add(groupLevel);
                        this.ReadBrtBeginPCDHGLevel(groupLevel);
                        break;
                    case (int)RecordNumber.BrtBeginPCDHGLGroups:
                        groupLevel.pivotOlapGroups = new System.Collections.Generic.List<PivotOlapGroup>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    case (int)RecordNumber.BrtBeginPCDHGLGroup:
                        // The group is added to the current level, and it becomes the target for
                        // member records until BrtEndPCDHGLGroup sets it back to null.
                        group = new PivotOlapGroup();
                        groupLevel.pivotOlapGroups.Add(group);
                        this.ReadBrtBeginPCDHGLGroup(group);
                        break;
                    case (int)RecordNumber.BrtBeginPCDHGLGMembers:
                        group.groupMembers = new System.Collections.Generic.List<PivotOlapGroupMember>();
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    case (int)RecordNumber.BrtBeginPCDHGLGMember:
                        PivotOlapGroupMember member = new PivotOlapGroupMember();
                        group.groupMembers.Add(member);
                        this.ReadBeginPCDHGLGMember(member);
                        break;
                    case (int)RecordNumber.BrtEndPCDHGLGroup:
                        group = null;
                        reader.Seek(1);
                        break;
                    case (int)RecordNumber.BrtEndPCDHGLevel:
                        groupLevel = null;
                        reader.Seek(1);
                        break;

                    case (int)RecordNumber.BrtBeginPCDH14:
                        this.ReadBrtPCDH14(pivotCacheHierarchy);
                        break;

                    case (int)RecordNumber.BrtBeginPCDH15:
                        this.ReadBrtPCDH15(pivotCacheHierarchy);
                        break;

                    default:
                        length = reader.ReadRecordSize();

                        reader.Seek(length);
                        break;
                }

                
            }   
        }

        /// <summary>
        /// Option byte at offset 4, entry count at 5, and the 32-bit set levels from 9. When the
        /// count is zero, setLevels is left unassigned instead of being set to an empty array.
        /// </summary>
        private void ReadBrtPCDH14(PivotCacheHierarchy pivotCacheHierarchy)
        {
            recordData = reader.ReadRecordData();
            int p = 4;
            pivotCacheHierarchy.X14Options = recordData[p];
            p++;
            int count = BitConverter.ToInt32(recordData, p);
            p += 4;
            if (count != 0)
            {
                pivotCacheHierarchy.setLevels = new int[count];
                for (int i = 0; i < count; i++)
                {
                    pivotCacheHierarchy.setLevels[i] = BitConverter.ToInt32(recordData, p);
                    p += 4;
                }
            }
        }
        /// <summary>
        /// Only the aggregated column index at offset 4 is taken from this record.
        /// </summary>
        private void ReadBrtPCDH15(PivotCacheHierarchy pivotCacheHierarchy)
        {
            recordData = reader.ReadRecordData();
            int p = 4;
            pivotCacheHierarchy.aggregatedColumn = BitConverter.ToInt32(recordData, p);
        }

        /// <summary>
        /// The count at offset 0 is checked against the bytes left after it, at four bytes per
        /// index. For example, a 12-byte record allows at most (12 - 4) / 4 = 2 usages, so a larger
        /// count throws.
        /// </summary>
        private void ReadFieldsUsage(PivotCacheHierarchy pivotCacheHierarchy)
        {
            recordData = reader.ReadRecordData();
            int count = CheckCount(BitConverter.ToInt32(recordData, 0), recordData.Length - 4, 4);
            pivotCacheHierarchy.fieldUsages = new int[count];
            int p = 4;
            for (int i = 0; i < count; i++)
            {
                pivotCacheHierarchy.fieldUsages[i] = BitConverter.ToInt32(recordData, p);
                p += 4;
            }
        }

        /// <summary>
        /// Bit 0 of byte 0 marks the member as a group. The unique name string starts at offset 4.
        /// </summary>
        private void ReadBeginPCDHGLGMember(PivotOlapGroupMember pivotOlapGroupMember)
        {
            recordData = reader.ReadRecordData();
            pivotOlapGroupMember.IsGroup = (recordData[0] & 1) != 0;
            int p = 4;
            pivotOlapGroupMember.uniqueName = XlsbHelper.GetString(recordData, ref p);
        }



        /// <summary>
        /// Bit 0 of byte 0 marks a user-defined level. Unique name and caption follow from offset
        /// 1.
        /// </summary>
        private void ReadBrtBeginPCDHGLevel(PivotOlapGroupLevel groupLevel)
        {
            recordData = reader.ReadRecordData();
            groupLevel.IsUser = (recordData[0] & 1) != 0;
            int p = 1;
            groupLevel.uniqueName = XlsbHelper.GetString(recordData, ref p);
            groupLevel.caption = XlsbHelper.GetString(recordData, ref p);
        }

        /// <summary>
        /// Id at offset 0 and flag byte at 4, then name, unique name and caption from offset 5. The
        /// unique parent is read last, and only when bit 0 of the flag byte is set.
        /// </summary>
        private void ReadBrtBeginPCDHGLGroup(PivotOlapGroup group)
        {
            recordData = reader.ReadRecordData();
            int p = 0;
            group.id = BitConverter.ToInt32(recordData, p);
            p += 4;
            bool flag = (recordData[p] & 0x01) != 0;
            p++;
            group.name = XlsbHelper.GetString(recordData, ref p);
            group.uniqueName = XlsbHelper.GetString(recordData, ref p);
            group.caption = XlsbHelper.GetString(recordData, ref p);
            if (flag)
            {
                group.uniqueParent = XlsbHelper.GetString(recordData, ref p);
            }
        }

        /// <summary>
        /// Always replaces the cache's X14 options. Four feature bits come from byte 4 and the id
        /// from offset 5. Only a positive id is stored, and it also raises the collection's
        /// _maxX14Id, so the collection keeps the largest id seen across all caches read so far.
        /// </summary>
        private void ReadBrtBeginPCD14()
        {
            recordData = reader.ReadRecordData();
            PivotCacheX14Options x1 = new PivotCacheX14Options();
            cache.X14Options = x1;
            byte flag = recordData[4];
            x1.IsSlicerData = (flag & 1) != 0;
            x1.supportSubqueryCalcMem = (flag & 2) != 0;
            x1.supportSubqueryNonVisual = (flag & 4) != 0;
            x1.supportAddCalcMems = (flag & 8) != 0;
            int pivotCacheId = BitConverter.ToInt32(recordData, 5);
            if (pivotCacheId > 0)
            {
                x1.pivotCacheId = pivotCacheId;
                if (pivotCacheId > caches._maxX14Id)
                {
                    caches._maxX14Id = pivotCacheId;
                }
            }
        }

        /// <summary>
        /// Fixed layout: versions in bytes 0–2, flags in byte 3, missing-item limit at 4, refresh
        /// date double at 8, second flags at 16, record count at 17, and optional strings from 21.
        /// </summary>
        private void ReadPivotCacheDefinition()
        {
            // Get the record data
            recordData = reader.ReadRecordData();

            // Refreshed version
            cache._refreshedVersion = recordData[0];

            // Min refreshable version
            cache._minRefreshableVersion = recordData[1];

            // Created version
            cache._createdVersion = recordData[2];

            // Flags
            byte flag = recordData[3];

            // IsSaveData
            cache.IsDataSaved = ((flag & 0x0001) != 0) ? true : false;

            // IsInvalid
            cache.IsInvalid = ((flag & 0x0002) != 0) ? true : false;

            // RefreshonLoad
            cache.RefreshOnFileOpen = ((flag & 0x0004) != 0) ? true : false;

            // OptimizeMemory
            cache.OptimizeCache = ((flag & 0x0008) != 0) ? true : false;

            // Refresh
            cache.EnableRefresh = ((flag & 0x0010) != 0) ? true : false;

            // BackQuery
            cache.IsBackgroundQuery = ((flag & 0x20) != 0) ? true : false;

            // UpgradeOnRefresh
            cache.UpgradeOnRefresh = ((flag & 0x40) != 0) ? true : false;

            // TupleCache
            cache.IsTupleCache = ((flag & 0x80) != 0) ? true : false;

            // Missing items limit
            cache._missingItemsLimit = BitConverter.ToInt32(recordData, 4);

            // Refreshed Date
            cache._refreshDateDValue = BitConverter.ToDouble(recordData, 8);

            // Record Count
            RecordCount = BitConverter.ToInt32(recordData, 17);

            // Second flag
            byte flag2 = recordData[16];

            // Super query
            cache.SupportSubquery = ((flag2 & 0x04) != 0) ? true : false;

            // Support Advanced drill
            cache.SupportAdvancedDrill = ((flag2 & 0x08) != 0) ? true : false;

            // Refreshed by
            int p = 21;
            // Refreshed-by is read before the relationship id because both advance the same
            // position p. If bit 0x01 is clear, the rid string starts at 21 instead.
            if ((flag2 & 0x01) != 0)
                cache.refreshedByWho = XlsbHelper.GetString(recordData, ref p);

            // Rid
            if((flag2 & 0x02) != 0)
            {
                rid = XlsbHelper.GetString(recordData, ref p);
            }

        }   

        /// <summary>
        /// The source type at offset 0 is mapped to a PivotTableSourceType, and a new data source
        /// of that type replaces the cache's current one. Later readers cast _DataSource to the
        /// subtype they expect, so this record must come before them.
        /// </summary>
        private void ReadCacheSource()
        {
            // Get the record data
            recordData = reader.ReadRecordData();

            // Pivot table cache type
            int type = BitConverter.ToInt32(recordData, 0);
            PivotTableSourceType psrctype = XlsbUtil.GetPivotSourceType(type);
            DataCache._cache._DataSource = PivotCacheDataSource.Create(DataCache._cache, psrctype);
            // In this branch the new source is treated as external. The connection id comes from
            // offset 4, and no nested source records are read here.
            if (DataCache._cache.IsNotSupported)
            {
                var srcObj = (ExternalPivotCacheDataSource)DataCache._cache._DataSource;
                int connectionid = BitConverter.ToInt32(recordData, 4);
                srcObj.ConnectionId = connectionid;
                if (relMap != null)
                {
                    // Every relationship except those of the transitional or strict
                    // pivotCacheDefinition type is collected. Rels is assigned only when at least
                    // one remains, so an empty result leaves it untouched.
                    ArrayList als = new ArrayList();
                    foreach(DataRelationship rel in relMap.Values)
                    {
                        switch (rel.Type)
                        {
                            case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition":
                            case "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheDefinition":
                                break;
                            default:
                                als.Add(rel);
                                break;
                        }
                    }
                    if(als.Count>0)
                        srcObj.Rels = als;
                }
            }
            else
            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case (int)RecordNumber.BrtEndPCDS:
                        reader.Seek(1);
                        return;

                    case (int)RecordNumber.BrtBeginPCDSource:                        
                        ReadWorksheetSource();
                        break;

                    case (int)RecordNumber.BrtConsolidatedPCDSource:
                        ReadConsolidationSource();
                        break;

                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                    
                }
  
            }

        }

        /// <summary>
        /// Casting _DataSource requires ReadCacheSource to have created a consolidation source. Bit
        /// 0 of byte 0 sets auto-page mode, which ReadPages uses to size the page array.
        /// </summary>
        private void ReadConsolidationSource()
        {
            recordData = reader.ReadRecordData();
            ConsolidationPivotCacheDataSource dataSource = (ConsolidationPivotCacheDataSource)DataCache._cache._DataSource;
            dataSource._autoPage = (recordData[0] & 1) != 0;
            // Read page items
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndConsolidatedPCDSource:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginPCDSRangeSets:
                        ReadPages(dataSource);
                        break;
                    case (int)RecordNumber.BrtBeginPCDSRangeSetting:
                        // The page count passed on is the length of PageItems, or 0 if no page
                        // block has been read yet. Each range set's page array is sized from this
                        // value, so the page items have to come before the range sets for pages to
                        // be mapped.
                        this.ReadRangeSets(dataSource,dataSource.PageItems==null?0:dataSource.PageItems.Length);
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }

            }

        }

        /// <summary>
        /// The set count at offset 0 sizes RangeSets up front, and each BrtBeginPCDSRangeSet fills
        /// the next slot in order.
        /// </summary>
        private void ReadRangeSets(ConsolidationPivotCacheDataSource dataSource,int pageCount)
        {
            recordData = reader.ReadRecordData();
            int num = 0;

            //Get the range set count
            int c = BitConverter.ToInt32(recordData, 0);
            dataSource.RangeSets=new ConsolidationRangeSet[c];

            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndPCDSRangeSets:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginPCDSRangeSet:
                        // The range set is created with the page count, which fixes the length of
                        // its _sxTBPG page index array before ReadOneRangeSet fills it.
                        ConsolidationRangeSet rangeSet = new ConsolidationRangeSet(dataSource,pageCount);
                        dataSource.RangeSets[num] = rangeSet;
                        this.ReadOneRangeSet(rangeSet);
                        num++;
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }

            }
        }

        /// <summary>
        /// Up to four page indexes are read from offsets 0, 4, 8 and 12, but only as many as
        /// _sxTBPG can hold, so with 2 pages only the first two are stored. Byte 16 says whether
        /// the reference is user-named and byte 18 says which optional strings are present; the
        /// strings start at 19.
        /// </summary>
        private void ReadOneRangeSet(ConsolidationRangeSet rangeSet)
        {
            recordData = reader.ReadRecordData();

            //Each map contains 4 ints
            if(rangeSet._sxTBPG.Length>0)
                rangeSet._sxTBPG[0] = BitConverter.ToInt32(recordData, 0);
            if (rangeSet._sxTBPG.Length > 1)
                rangeSet._sxTBPG[1] = BitConverter.ToInt32(recordData, 4);
            if (rangeSet._sxTBPG.Length > 2)
                rangeSet._sxTBPG[2] = BitConverter.ToInt32(recordData, 8);
            if (rangeSet._sxTBPG.Length > 3)
                rangeSet._sxTBPG[3] = BitConverter.ToInt32(recordData, 12);

            //Save the flag values
            byte flag1 = recordData[16];

            //User named or system named???
            bool isUserNamed = (((flag1 & 0x1) == 0x1) ? true : false);

            //Read flag2
            byte flag2 = recordData[18];

            //Has defined name or not?
            bool hasDefinedName = (flag2 & 0x1) == 0x1;

            //Has sheet name or not?
            bool hasSheetName = ((flag2 & 0x2) == 0x0 ? false : true);

            // Sheet name, then defined name, then either a cell area or a name string, read in
            // that order from p = 19.
            string refto = null, sheetName = null, definedName = null;

            CellArea ca = new CellArea();
            int p = 19;
            if(hasSheetName)
            {
                sheetName = XlsbHelper.GetString(recordData, ref p);
            }

            if (hasDefinedName)
            {
                definedName = XlsbHelper.GetString(recordData, ref p);
            }

            if (!isUserNamed)
            {
                ca = XlsbHelper.ReadRef(recordData, p);
                // 1048575 and 16383 are the zero-based last row and last column of the 1,048,576 ×
                // 16,384 worksheet grid.
                refto = ca.ToRefTo(1048575, 16383, false);
            }
            else//refers to a name
            {
                refto = XlsbHelper.GetString(recordData, ref p);
            }
            // The parser is built once, reset for pivot sources, and set not to throw on invalid
            // references. On reuse only ClearSheet is called, which drops the sheet context left
            // by the previous source.
            if (formulaParser == null)
            {
                formulaParser = new FormulaParseRelInfo(workbook, CellsProcessType.Loading, false, FileFormatType.Xlsb, false);
                formulaParser.ResetForPivotSource();
                formulaParser.ExceptionForInvalid = false;
            }
            else
            {
                formulaParser.ClearSheet();
            }
            // The two strings returned by ToRefto are passed unchanged to SetSource, which parses
            // them with the shared parser.
            string[] result = SheetPivotCacheDataSource.ToRefto(workbook, relMap, definedName, sheetName, refto);
            rangeSet._source.SetSource(result[0], result[1], formulaParser);
        }

        /// <summary>
        /// The item count is at offset 0. In auto-page mode only one slot is allocated, whatever
        /// the count says. Each page item block is then stored at the next index.
        /// </summary>
        private void ReadPages(ConsolidationPivotCacheDataSource dataSource)
        {
            
            recordData = reader.ReadRecordData();

            //Page items count
            int count = BitConverter.ToInt32(recordData, 0);

            if (!dataSource._autoPage)
                dataSource.PageItems = new string[count][];
            else
                dataSource.PageItems = new string[1][];

            int num = 0;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndPCDSRangeSetItems:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginPCDSRangeSetItem:
                        dataSource.PageItems[num] = this.ReadPage(num);
                        num++;
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }

            }
        }

        /// <summary>
        /// Allocates the array from the count at offset 0, then stores each BrtPCDSRangeSetItem
        /// string at the next position, until the end record returns the array.
        /// </summary>
        private string[] ReadPage(int index)
        {
            recordData = reader.ReadRecordData();
            // Number of items
            int count = BitConverter.ToInt32(recordData, 0);

            string[] pageitems = new string[count];

            int num=0,p;


            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case (int)RecordNumber.BrtEndPCDSRangeSetItem:
                        reader.Seek(1);
                        return pageitems;

                    case (int)RecordNumber.BrtPCDSRangeSetItem:
                        recordData = reader.ReadRecordData();
                        p = 0;
                        pageitems[num] = XlsbHelper.GetString(recordData, ref p);
                        p=0;
                        num++;
                        break;

                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;

                }
            }

            
        }

        /// <summary>
        /// Flag layout: bit 0 of byte 0 says the reference is a name; bits 0 and 1 of byte 2 mark a
        /// defined name and a sheet name. Strings start at offset 3 in the order sheet, defined
        /// name, reference.
        /// </summary>
        private void ReadWorksheetSource()
        {
            string refto=null,sheetname=null,definedname=null;
            int p;
            recordData = reader.ReadRecordData();

            //Flag for RefersToName
            bool fRefersToNames = ((recordData[0] & 0x1) == 0 ? false : true);

            //Flag for DefinedName
            bool fDefinedName = ((recordData[2] & 0x1) == 0 ? false : true);

            //Flag for SheetName
            bool fSheetName = ((recordData[2] & 0x2) == 0 ? false : true);

            p = 3;

            //Sheet Name
            if (fSheetName)
            {
                sheetname = XlsbHelper.GetString(recordData, ref p);
            }

            //Defined Name
            if (fDefinedName)
            {
                definedname = XlsbHelper.GetString(recordData, ref p);
            }


            //ExcelRef To
            if (fRefersToNames)
            {
                // A name reference is stored without its leading "=", so "=SalesRange" becomes
                // "SalesRange" before it is resolved.
                refto = XlsbHelper.GetString(recordData, ref p);
                if (refto.StartsWith("="))
                    refto = refto.Substring(1);
                
            }
            else
            {
                // Otherwise the reference is a cell area at the current position, written as text
                // against the full worksheet grid.
                refto = XlsbHelper.ReadRef(recordData, p).ToRefTo(1048575, 16383, false);
                
            }

            // The cast requires ReadCacheSource to have created a sheet source for this cache.
            SheetPivotCacheDataSource dataSource = (SheetPivotCacheDataSource)DataCache._cache._DataSource;
            if (formulaParser == null)
            {
                formulaParser = new FormulaParseRelInfo(workbook, CellsProcessType.Loading, false, FileFormatType.Xlsb, false);
                formulaParser.ResetForPivotSource();
                formulaParser.ExceptionForInvalid = false;
            }
            else
            {
                formulaParser.ClearSheet();
            }
            string[] result = SheetPivotCacheDataSource.ToRefto(workbook, relMap, definedname, sheetname, refto);
            dataSource.SetSource(result[0], result[1], formulaParser);
        }

        /// <summary>
        /// Layout: flags at bytes 0 and 1, number format at 2, SQL type at 6, hierarchy at 8, level
        /// at 12, mapping count at 16, and the name string at 20. Caption, formula, mapping list
        /// and property name then follow only when their flag bits are set, in that order.
        /// </summary>
        private void ReadCacheField()
        {
            // Flags
            recordData = reader.ReadRecordData();
            byte flag1 = recordData[0];
            byte flag2 = recordData[1];
            bool isXl12 = (flag1 & 0x08) != 0;

            // IsGatherd starts false and is set true only when shared items of some kind are read
            // for this field.
            var cacheField = new PivotCacheField(cache, null, true);

            // Is not source field
            cacheField.IsNotSrcField = (flag1 & 0x04) == 0;

            // Is not gathered
            cacheField.IsGatherd = false;

            // Is server based
            cacheField.IsServerBased = (flag1 & 0x1) != 0;

            // Cant get unique items
            cacheField.CantGetUniqueItems = (flag1 & 0x02) != 0;

            // Olap mem prop field
            cacheField.IsOlapMemPropField = (flag1 & 0x10) != 0;

            // Covers a field record that arrives with no BrtBeginPCDFields before it.
            if (cache._PivotCacheFields == null)
                cache._PivotCacheFields = new ArrayList();

            cache._PivotCacheFields.Add(cacheField);

            // Number format id
            int p = 2;
            cacheField._numFmtId = BitConverter.ToInt32(recordData, p);
            p += 4;
            // SQL Type
            cacheField.sqlType = BitConverter.ToInt16(recordData, p);
            p += 2;

            // Hierarchy
            cacheField._hierarchy = BitConverter.ToInt32(recordData, p);
            p += 4;
            // Level
            cacheField._level = BitConverter.ToInt32(recordData, p);
            p += 4;

            // Mp map
            int mplength = BitConverter.ToInt32(recordData, p);
            p += 4;

            // Name
            cacheField._name = XlsbHelper.GetString(recordData, ref p);

            if (isXl12)
            {
                cacheField._caption = XlsbHelper.GetString(recordData, ref p);
            }

            // Formula
            if((flag2 & 0x01) != 0)
            {
                // A 32-bit length comes first, then the formula bytes. The length is checked
                // against the bytes left after it. For example, f = 10 at p = 30 copies bytes
                // 34–43 and moves p to 44. The p advance happens even when f is not positive.
                int f = BitConverter.ToInt32(recordData, p);
                if(f>0)
                {
                    cacheField._binaryFormula = new byte[CheckCount(f, recordData.Length - p - 4, 1)];
                    Array.Copy(recordData,p+4,cacheField._binaryFormula, 0, f);
                    cacheField._sxNames = new System.Collections.Generic.List<SxName>();
                }
                p += 4 + f;
            }

            // Mp 
            if(mplength != 0)
            {
                // The mapping count is checked against the remaining bytes at four per entry. One
                // 32-bit value is then stepped over before the mplength entries are read.
                cacheField._mpMapList = new int[CheckCount(mplength, recordData.Length - p - 4, 4)];
                int count = BitConverter.ToInt32(recordData, p);
                p += 4;
                for (int i = 0; i < mplength; i++)
                {
                    int m = BitConverter.ToInt32(recordData, p);
                    cacheField._mpMapList[i] = m;
                    p += 4;
                }
            }

            // Property name
            if ((flag2 & 0x02) != 0)
            {
                cacheField._propertyName = XlsbHelper.GetString(recordData, ref p);
            }

            // A fresh shared item collection, which ReadSharedItems and the Info14 item records
            // append to.
            cacheField._data = new SharedItemCollection();

            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case (int)RecordNumber.BrtEndSharedItems:
                        reader.Seek(1);
                        return;

                    case (int)RecordNumber.BrtBeginSharedItems:
                        ReadSharedItems(cacheField);
                        break;
                    case (int)RecordNumber.BrtBeginFieldGroup:
                        this.ReadFieldGroup(cacheField);
                        break;

                    // Names can arrive even when the field has no formula, so the list is created
                    // on demand here as well.
                    case (int)RecordNumber.BrtBeginSXName:
                        if (cacheField._sxNames == null)
                        {
                            cacheField._sxNames = new System.Collections.Generic.List<SxName>();
                        }
                        SxName name = new SxName();
                        cacheField._sxNames.Add(name);
                        this.ReadPName(name);
                        break;

                    case (int)RecordNumber.BrtPCDField14:
                        this.ReadBrtPCDField14(cacheField);
                        break;

                    case (int)RecordNumber.BrtItemUniqueName:
                        this.ReadBrtItemUniqueName(cacheField);
                        break;

                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }

            }


        }

        /// <summary>
        /// The count at offset 4 and the string at offset 8 form one cached unique name, appended
        /// to a list that is created on first use.
        /// </summary>
        private void ReadBrtItemUniqueName(PivotCacheField fdb)
        {
            recordData = reader.ReadRecordData();
            int count = BitConverter.ToInt32(recordData, 4);
            string name = XlsbHelper.ReadString(recordData, 8);
            PivotCachedUniqueName uniqueName = new PivotCachedUniqueName(count, name);
            if (fdb.cachedUniqueNames == null)
                fdb.cachedUniqueNames = new List<PivotCachedUniqueName>();
            fdb.cachedUniqueNames.Add(uniqueName);
        }

        private void ReadBrtPCDField14(PivotCacheField fdb)
        {
            recordData = reader.ReadRecordData();
            // Only bit 0 of byte 4 is used, and it sets the field's ignore flag.
            fdb._ignore = (recordData[4] & 1) != 0;
        }

        /// <summary>
        /// Field at offset 0 as 32 bits, cut down to 16. Function at byte 4. Bit 0 of byte 5 sets
        /// option bit 0x02 without clearing others. Each pair record gives an option byte at 0 plus
        /// field and item index at offsets 1 and 5, both cut to 16 bits.
        /// </summary>
        private void ReadPName(SxName name)
        {
            recordData = reader.ReadRecordData();
            name.Field = (ushort)BitConverter.ToUInt32(recordData, 0);
            name.Function = recordData[4];
            bool showAlldown = (recordData[5] & 0x01) != 0;
            if(showAlldown)
            {
                name.Option |= 0x02;
            }
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndSXName:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginSXNamePairs:
                        SxNamePair sxNamePair = new SxNamePair();
                        name.Pairs.Add(sxNamePair);
                        recordData = reader.ReadRecordData();
                        sxNamePair.Option = recordData[0];
                        sxNamePair.Field = (ushort)BitConverter.ToUInt32(recordData, 1);
                        sxNamePair.ItemIndex = (ushort)BitConverter.ToUInt32(recordData, 5);
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Any earlier group on the field is replaced. Parent index at offset 0, base index at 4.
        /// The range, discrete and item blocks that follow all fill this group.
        /// </summary>
        private void ReadFieldGroup(PivotCacheField fdb)
        {
            recordData = reader.ReadRecordData();

            CacheFieldGroupPr range = new CacheFieldGroupPr(fdb);
            fdb._group = range;
            range._parentIndex = BitConverter.ToInt32(recordData, 0);
            range._baseIndex = BitConverter.ToInt32(recordData, 4);
            while(true)
            {
                id = reader.ReadRecordId();
                switch(id)
                {
                    case (int)RecordNumber.BrtEndFieldGroup:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginFieldRangePr:
                        this.ReadRangePr(range);
                        break;
                    case (int)RecordNumber.BrtBeginFieldDiscretePr:
                        this.ReadDiscretePr(range);
                        break;
                    case (int)RecordNumber.BrtBeginGroupItems:
                        this.ReadGroupItems(range);
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
            
        }

        /// <summary>
        /// Group-by type in byte 0; auto start, auto end and date mode in bits 0, 1 and 2 of byte
        /// 1. Start and end are doubles at 2 and 10, turned into dates only in date mode. The
        /// interval at 18 is always read as a plain double.
        /// </summary>
        private void ReadRangePr(CacheFieldGroupPr group)
        {
            CacheRangeGroupPr pr = new CacheRangeGroupPr();
            group._RangeGroupProperties = pr;
            recordData = reader.ReadRecordData();
            pr._ByType = XlsbUtil.GetPivotGroupByType(recordData[0]);
            pr._isAutoStart = ((recordData[1] & 1) == 0) ? false : true;
            pr._isAutoEnd = ((recordData[1] & 2) == 0) ? false : true;
            bool isDateTime = ((recordData[1] & 4) == 0) ? false : true;
            if(isDateTime)
            {
                double sd = BitConverter.ToDouble(recordData, 2);
                double ed = BitConverter.ToDouble(recordData, 10);
                pr._startDate = CellsHelper.GetDateTimeFromDouble(sd,false);
                pr._endDate = CellsHelper.GetDateTimeFromDouble(ed, false);
            }
            else
            {
                pr._startNum = BitConverter.ToDouble(recordData, 2);
                pr._endNum = BitConverter.ToDouble(recordData, 10);
            }

            pr._groupInterval = BitConverter.ToDouble(recordData, 18);
        }

        /// <summary>
        /// Starts a new index list, then adds each discrete item index (a 32-bit value at offset 0)
        /// in record order until the end record.
        /// </summary>
        private void ReadDiscretePr(CacheFieldGroupPr range)
        {
            recordData = reader.ReadRecordData();
            // Prepare the array
            range._discretePr = new IntArrayList();

            while(true)
            {
                id = reader.ReadRecordId();
                switch(id)
                {
                    case (int)RecordNumber.BrtEndFieldDiscretePr:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtFieldDiscreteItemIndex:
                        recordData = reader.ReadRecordData();
                        // Discrete items
                        range._discretePr.Add(BitConverter.ToInt32(recordData, 0));
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the group's items with a new collection and adds one entry per item record, in
        /// file order, until BrtEndGroupItems.
        /// </summary>
        private void ReadGroupItems(CacheFieldGroupPr range)
        {
            
            recordData = reader.ReadRecordData();
            

            //Prepare
            range._data = new SharedItemCollection();

            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case (int)RecordNumber.BrtEndGroupItems:
                        reader.Seek(1);
                        return;

                    case (int)RecordNumber.BrtGroupItemNull:
                        recordData = reader.ReadRecordData();
                        range._data.AddBlank();
                        break;
                    case (int)RecordNumber.BrtGroupItemNumber:
                        recordData = reader.ReadRecordData();
                        range._data.AddNumber(BitConverter.ToDouble(recordData,0));
                        break;
                    case (int)RecordNumber.BrtGroupItemBool:
                        recordData = reader.ReadRecordData();
                        range._data.AddBoolean(recordData[0] != 0);
                        break;
                    case (int)RecordNumber.BrtGroupItemError:
                        recordData = reader.ReadRecordData();
                        range._data.AddError(recordData[0]);
                        break;
                    case (int)RecordNumber.BrtGroupItemString:
                        recordData = reader.ReadRecordData();
                        int p = 0;
                        range._data.AddString(XlsbHelper.GetString(recordData, ref p));
                        break;
                    case (int)RecordNumber.BrtGroupItemDate:
                        recordData = reader.ReadRecordData();
                        // Dates use the 8-byte packed layout decoded by GetDateTime, starting at
                        // offset 0.
                        DateTime dt = GetDateTime(recordData, 0);
                        range._data.AddDateTime(dt);
                        break;
                    
                    case (int)RecordNumber.BrtGroupItemArray:
                        recordData = reader.ReadRecordData();
                        short type = BitConverter.ToInt16(recordData, 0);
                        // Type at offset 0 and count at offset 2, checked against the bytes after
                        // offset 6 using the per-type size. Types with size 0 skip the check.
                        int count = CheckCount(BitConverter.ToInt32(recordData, 2), recordData.Length - 6, GetArrayItemSize(type));
                        p = 6;
                        // Numbers, strings, booleans and dates are added here. Any other type,
                        // including 3, adds no items, and the record is still consumed.
                        switch (type)
                        {
                            case 1:
                                for (int i = 0; i < count; i++)
                                {
                                    range._data.AddNumber(BitConverter.ToDouble(recordData, p));
                                    p += 8;
                                }
                                break;
                            case 2:
                                for (int i = 0; i < count; i++)
                                {
                                    range._data.AddString(XlsbHelper.GetString(recordData, ref p));
                                }
                                break;
                            case 4:
                                for (int i = 0; i < count; i++)
                                {
                                    range._data.AddBoolean(recordData[p] != 0);
                                    p++;
                                }
                                break;
                            case 32:
                                for (int i = 0; i < count; i++)
                                {
                                    range._data.AddDateTime(GetDateTime(recordData, p));
                                    p += 8;
                                }
                                break;
                            case 3:
                                break;
                        }
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;

                }


            }
        }

        /// <summary>
        /// 16-bit flags at offset 0. Bit 0x80 marks integers, and doubles come from bit 0x40 only
        /// when 0x80 is clear. Min and max doubles at offsets 6 and 14 are applied only if the
        /// record is long enough: a 22-byte record is enough, because 6 + 16 = 22.
        /// </summary>
        private void ReadSharedItems(PivotCacheField fdb)
        {
            recordData = reader.ReadRecordData();

            short flag = BitConverter.ToInt16(recordData, 0);

            bool containsSemi = ((flag & 0x2) != 0 ? true : false);
            fdb.ContainsDates = (flag & 0x4) != 0 ? true : false;
            fdb.ContainsStrings = (flag & 0x8) != 0 ? true : false;
            fdb.ContainsBlanks = (flag & 0x10) != 0 ? true : false;
            bool isDouble = (flag & 0x20) != 0 ? true : false;
            fdb.ContainsInts = (flag & 0x80) != 0 ? true : false;
            if ((flag & 0x80) == 0)
            {
                fdb.ContainsDoubles = (flag & 0x40) != 0 ? true : false;
            }

            bool containsMinMax = ((flag & 0x100) != 0 ? true : false);

            //Contains big long string text
            fdb.ContainsLongText = ((flag & 0x200) != 0 ? true : false);

            // For a date field that has no numbers or text, is flagged semi-mixed and has the 0x20
            // bit set, doubles are also marked as present.
            if (fdb.ContainsDates && !fdb.ContainsNumbers && containsSemi && isDouble)
            {
                // Its not semi
                if (!fdb.ContainsText)
                    fdb.ContainsDoubles = true;
            }

            int p = 6;

            // Read MinMax
            if (containsMinMax && (p + 16) <= recordData.Length)
            {
                double dMin = BitConverter.ToDouble(recordData, p);
                double dMax = BitConverter.ToDouble(recordData, p + 8);
                fdb.SetMinMax(true, dMin);
                fdb.SetMinMax(false, dMax);

            }
            SharedItem item = null;
            p = 0;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)RecordNumber.BrtEndSharedItems:
                        reader.Seek(1);
                        return;

                    // Every item kind has a plain record and an Info14 record. The Info14 form
                    // carries extra item info right after the value: at offset 0 for missing
                    // items, 1 for booleans and errors, 8 for numbers and dates, and just after
                    // the string for strings.
                    case (int)RecordNumber.BrtMissItem://Blank item
                    case (int)RecordNumber.BrtMissItemInfo14:
                        recordData = reader.ReadRecordData();
                        item = fdb._data.AddBlank();
                        if (id == (int)RecordNumber.BrtMissItemInfo14)
                        {
                            ReadSharedItemItemInfo(item, recordData, 0);
                        }
                        fdb.IsGatherd = true;
                        break;
                    case (int)RecordNumber.BrtNumItem://Number
                    case (int)RecordNumber.BrtNumItemInfo14://Number
                        recordData = reader.ReadRecordData();
                        double dvalue = BitConverter.ToDouble(recordData, 0);
                        // Add Double to the collection
                        item = fdb._data.AddNumber(dvalue);
                        if (id == (int)RecordNumber.BrtNumItemInfo14)
                        {
                            ReadSharedItemItemInfo(item, recordData, 8);
                        }
                        // The integer test first checks the magnitude so the cast to long stays in
                        // range. 3.0 marks the field as containing ints, 2.5 does not, and both
                        // mark doubles.
                        if (Math.Abs(dvalue) < long.MaxValue && dvalue == (long)dvalue)
                            fdb.ContainsInts = true;
                        fdb.ContainsDoubles = true;
                        fdb.IsGatherd = true;
                        break;
                    case (int)RecordNumber.BrtBoolItem://Bool
                    case (int)RecordNumber.BrtBoolItemInfo14://Bool
                        recordData = reader.ReadRecordData();
                        item = fdb._data.AddBoolean(recordData[0] != 0);
                        if (id == (int)RecordNumber.BrtBoolItemInfo14)
                        {
                            ReadSharedItemItemInfo(item, recordData, 1);
                        }
                        fdb.IsGatherd = true;
                        fdb.ContainsBooleans = true;
                        break;
                    case (int)RecordNumber.BrtErrorItem://Error
                    case (int)RecordNumber.BrtErrorItemInfo14://Error
                        recordData = reader.ReadRecordData();
                        // Add Error to the collection
                        item = fdb._data.AddError(recordData[0]);
                        if (id == (int)RecordNumber.BrtErrorItemInfo14)
                        {
                            ReadSharedItemItemInfo(item, recordData, 1);
                        }
                        fdb.IsGatherd = true;
                        fdb.ContainsErrors = true;
                        break;
                    case (int)RecordNumber.BrtStrItem://String
                    case (int)RecordNumber.BrtStrItemInfo14:
                        recordData = reader.ReadRecordData();
                        p = 0;
                        item = fdb._data.AddString(XlsbHelper.GetString(recordData, ref p));
                        if (id == (int)RecordNumber.BrtStrItemInfo14)
                        {
                            ReadSharedItemItemInfo(item, recordData, p);
                        }
                        fdb.IsGatherd = true;
                        fdb.ContainsStrings = true;
                        break;
                    case (int)RecordNumber.BrtDtItem://DateTime
                    case (int)RecordNumber.BrtDtItemInfo14://DateTime
                        recordData = reader.ReadRecordData();
                        //Add DateTime
                        item = fdb._data.AddDateTime(GetDateTime(recordData, 0));
                        if (id == (int)RecordNumber.BrtDtItemInfo14)
                        {
                            ReadSharedItemItemInfo(item, recordData, 8);
                        }
                        fdb.IsGatherd = true;
                        fdb.ContainsDates = true;
                        break;
                    case (int)RecordNumber.BrtArrItem://Array
                        recordData = reader.ReadRecordData();
                        short type = BitConverter.ToInt16(recordData, 0);
                        // The same count check as group arrays. Here errors (type 16, one byte
                        // each) and blanks (type 256, no bytes, so unchecked) are also turned into
                        // items, and each type sets the matching Contains flag.
                        int count = CheckCount(BitConverter.ToInt32(recordData, 2), recordData.Length - 6, GetArrayItemSize(type));
                        p = 6;
                        for (int i = 0; i < count; i++)
                        {
                            switch (type)
                            {
                                case 1:
                                    double dvalue1 = BitConverter.ToDouble(recordData, p);
                                    fdb._data.AddNumber(dvalue1);
                                    p += 8;
                                    if (Math.Abs(dvalue1) < long.MaxValue && dvalue1 == (long)dvalue1)
                                        fdb.ContainsInts = true;
                                    fdb.ContainsDoubles = true;
                                    break;
                                case 2:
                                    fdb._data.AddString(XlsbHelper.GetString(recordData, ref p));
                                    fdb.ContainsStrings = true;
                                    break;
                                case 4:
                                    fdb._data.AddBoolean(recordData[p] != 0);
                                    fdb.ContainsBooleans = true;
                                    p++;
                                    break;
                                case 16:
                                    fdb._data.AddError(recordData[p]);
                                    fdb.ContainsErrors = true;
                                    p++;
                                    break;
                                case 32:
                                    fdb._data.AddDateTime(GetDateTime(recordData, p));
                                    fdb.ContainsDates = true;
                                    p += 8;
                                    break;
                                case 256:
                                    fdb._data.AddBlank();
                                    fdb.ContainsBlanks = true;
                                    break;
                                default:
                                    //Not handled
                                    break;
                            }
                        }
                        fdb.IsGatherd = true;
                        break;


                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }

            }

            
        }

        /// <summary>
        /// 16-bit flags at the given offset: 0x01 unused, 0x02 calculated, 0x04 caption present.
        /// After the optional caption comes a count of 32-bit member property indexes, checked
        /// against the bytes left so a count too large for the record throws.
        /// </summary>
        private void ReadSharedItemItemInfo(SharedItem item, byte[] recordData,int offset0)
        {
            int p = offset0;
            int flag = BitConverter.ToInt16(this.recordData, p);
            item._isCalculated = (flag & 0x02) != 0;
            item._unUsed = (flag & 0x01) != 0;
            p += 2;
            if ((flag & 0x04) != 0)
            {
                item.Caption = XlsbHelper.GetString(recordData, ref p);
            }
            int num = BitConverter.ToInt32(this.recordData, p);
            p += 4;
            num = CheckCount(num, this.recordData.Length - p, 4);
            item._MemberProperties = new int[num];
            for (int i = 0; i < num; i++)
            {
                item._MemberProperties[i] = BitConverter.ToInt32(this.recordData, p);
                p += 4;
            }
        }

        /// <summary>
        /// Formula length at offset 4 and bytes from 8. Then the nested rule records and name
        /// records are read, so the item's pivot area and names are filled before the formula is
        /// converted.
        /// </summary>
        private void ReadCalculatedItem()
        {
            recordData = reader.ReadRecordData();

            PivotCalculatedItem item = new PivotCalculatedItem(cache);
            if(cache.PivotFormulas == null)
            {
                cache.PivotFormulas = new PivotCalculateItemCollection();
            }
            cache.PivotFormulas.Add(item);

            int p = 4;

            // Formula length
            int formulaLength = BitConverter.ToInt32(recordData, p);

            if (formulaLength > 0)
            {
                // Save the binary formula
                item.BinaryFormula = new byte[CheckCount(formulaLength, recordData.Length - p - 4, 1)];
                Array.Copy(recordData, p + 4, item.BinaryFormula, 0, formulaLength);
            }

            // Read the pivot area
            item.SxRule = new PivotArea(null);
            this.ReadPivotRules(item.SxRule);
            // Takes the base field from the first filter, so the rule block has to contain at
            // least one BrtAFDIndexes record.
            item.BaseCacheFieldIndex = item.SxRule._filters[0].BaseFieldIndex;

            // Read pnams
            this.ReadCalItemPNames(item);

            if (formulaLength > 0)
            {
                // The builder is made once and reused. Its Owner is switched to the current item
                // before each conversion.
                if(formulaBuilder == null)
                {
                    formulaBuilder = new FormulaBuildRelInfo(workbook, CellsProcessType.None, false, FileFormatType.Xlsb, false);
                    formulaBuilder.ResetForPivotItem();
                }
                formulaBuilder.Owner = item;
                // Convert to string formula
                try
                {
                    // A formula that fails to convert leaves _Formula unset and keeps only
                    // BinaryFormula; the exception is not passed on.
                    item._Formula = formulaBuilder.Convert(item.BinaryFormula,0, formulaLength);
                }
                catch(Exception)
                {
                }
            }
        }

        /// <summary>
        /// Creates the names collection if needed, then adds every BrtBeginAFDName block until
        /// either BrtEndCalcItems or BrtEndAFDName ends the item.
        /// </summary>
        private void ReadCalItemPNames(PivotCalculatedItem item)
        {
            if(item.SxNames == null)
            {
                item.SxNames = new SxNames();
            }
            while(true)
            {
                id = reader.ReadRecordId();
                switch(id)
                {
                    case (int)RecordNumber.BrtEndCalcItems:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtEndAFDName:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginAFDName:
                        SxName name = new SxName();
                        item.SxNames.Add(name);
                        this.ReadPName(name);
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads one rule block until BrtEndAFDRule. The rule header sets the area's properties.
        /// Each BrtAFDIndexes starts a new filter, and the BrtAFDItem records that follow add item
        /// indexes to that latest filter.
        /// </summary>
        private void ReadPivotRules(PivotArea sxRule)
        {
            PivotAreaFilter currentFilter = null;
            while(true)
            {
                id = reader.ReadRecordId();
                switch(id)
                {
                    case (int)RecordNumber.BrtEndAFDRule:
                        reader.Seek(1);
                        return;
                    case (int)RecordNumber.BrtBeginAFDRule:
                        recordData = reader.ReadRecordData();
                        // Field index is byte 0. The option bits come from the 32-bit value at
                        // offset 4, whose low byte is also the rule type.
                        sxRule.FieldIndex = recordData[0];
                        int flag = BitConverter.ToInt32(recordData, 4);
                        sxRule.RuleType = (PivotAreaType)recordData[4];

                        sxRule.OnlyData = (flag & 0x100) != 0;
                        sxRule.OnlyLabel = (flag & 0x200) != 0;
                        sxRule.IsRowGrandIncluded = (flag & 0x400) != 0;
                        sxRule.IsColumnGrandIncluded = (flag & 0x800) != 0;
                        sxRule.CacheBased = (flag & 0x1000) != 0;
                        sxRule.IsOutline = (flag & 0x2000) != 0;
                        sxRule.IsPartial = (flag & 0x4000) != 0;
                        sxRule.CollapsedLevelsAreSubtotals = (flag & 0x8000) != 0;

                        sxRule.AxisType = (PivotFieldType)((recordData[6] & 0xf));
                        // The axis is the low nibble of byte 6, and Dim joins the high nibble of
                        // byte 6 with the low nibble of byte 7. For example, bytes 0x21 and 0x03
                        // give axis 1 and Dim 0x02 | 0x30 = 0x32.
                        sxRule.Dim = (byte)(((recordData[6] & 0xf0) >> 4) | ((recordData[7] & 0xf) << 4));

                        break;
                    case (int)RecordNumber.BrtAFDIndexes:
                        recordData = reader.ReadRecordData();
                        currentFilter = new PivotAreaFilter();
                        sxRule._filters.Add(currentFilter);
                        // Base field at offset 0 and subtotal set at 8, both cut to 16 bits; bit 0
                        // of byte 10 marks the filter as selected.
                        currentFilter.BaseFieldIndex = (ushort)BitConverter.ToInt32(recordData, 0);
                        currentFilter._subtotalsSet = (ushort)BitConverter.ToInt16(recordData, 8);
                        currentFilter.Selected = (recordData[10] & 0x1) != 0;
                        break;
                    case (int)RecordNumber.BrtAFDItem:
                        if (currentFilter != null)
                        {
                            recordData = reader.ReadRecordData();
                            if (currentFilter.ItemIndexes == null)
                            {
                                currentFilter.ItemIndexes = new IntArrayList();
                            }
                            currentFilter.ItemIndexes.Add(BitConverter.ToInt32(recordData, 0));
                        }
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns count unchanged when it fits, and throws ArgumentOutOfRangeException when count
        /// items of itemSize bytes cannot fit in the available bytes. A negative available is
        /// treated as 0. For example, count 3, available 10 and itemSize 4 gives 10 / 4 = 2 and
        /// throws, while itemSize 0 turns the check off.
        /// </summary>
        private static int CheckCount(int count, int available, int itemSize)
        {
            if (itemSize > 0 && count > Math.Max(available, 0) / itemSize)
                throw new ArgumentOutOfRangeException(nameof(count));
            return count;
        }

        /// <summary>
        /// Minimum bytes per array entry for CheckCount: 8 for numbers and dates, 4 for strings, 1
        /// for booleans and errors. Any other type returns 0, so its count is not bounded.
        /// </summary>
        private static int GetArrayItemSize(short type)
        {
            switch (type)
            {
                case 1:
                case 32:
                    return 8;
                case 2:
                    return 4;
                case 4:
                case 16:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Decodes 8 bytes from the recordData field: year and month as 16-bit values, day at +4,
        /// then hour, minute and second at +5 to +7. A day of 0 yields the first of the month.
        /// Since DateTime rejects 29 February 1900, any 1900 February day of 29 or more becomes 1
        /// March 1900.
        /// </summary>
        private DateTime GetDateTime(byte[] data, int offset)
        {
            int y = BitConverter.ToUInt16(recordData, offset);
            int m = BitConverter.ToUInt16(recordData, 2 + offset);
            Byte f = recordData[4 + offset];
            DateTime dt = new DateTime(1900, 1, 1);
            if (f == 0)
            {
                dt = new DateTime(y, m, 1, recordData[5 + offset], recordData[6 + offset], recordData[7 + offset]);
            }
            else
            {
                Byte d = recordData[4 + offset];
                if (y == 1900 && m == 2 && d >= 29)
                {
                    m = 3;
                    d = 1;
                }
                dt = new DateTime(y, m,hour: recordData[5 + offset], day: d, minute: recordData[6 + offset], second: recordData[7 + offset]);
            }
            return dt;
        }

    }
}
