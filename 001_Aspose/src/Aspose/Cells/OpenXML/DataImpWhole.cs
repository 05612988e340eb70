/*
 * Holds the workbook-wide state shared while an OpenXML package loads. This covers sheet records
 * keyed and ordered by local sheet id, style-index maps from file to workbook, fonts, images,
 * relationships and a lazily created formula parser. The constructor reads the load options once
 * into filter, handler and formula flags. Sheet records come either from the workbook's sheet list
 * or from package entry names through the repair and insert paths, and each DataImpWorksheet keeps
 * a back reference in ImpData. Dispose drops the references so the large maps can be collected.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Drawing;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Graphic;
using Aspose.Cells.Rendering.CellsPainter;

using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXML
{
    internal class DataImpWhole : IDisposable
    {
        internal string FnWorkbook = "xl/workbook.xml";


        internal bool _isCorruptedFile;
        internal ArrayList _pivotCacheList = new ArrayList();
        internal bool _IsXml = true;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Workbook Workbook;

        private Hashtable _bookRelsMap;
        internal Hashtable SheetInfoMap;
        internal ArrayList SheetInfos;
        internal bool ParseFormula = true;
        internal Hashtable ProcessedEntries = new Hashtable();
        /// <summary>
        /// XfIdMap and SameDefaultXfMap are index-aligned arrays sized by InitXFMap; -1 in XfIdMap
        /// means that style index has no mapping.
        /// </summary>
        internal int[] XfIdMap;
        private BoolArray SameDefaultXfMap;
        internal Hashtable ImagePoolMap;
        internal ArrayList _fontList;
        private Hashtable m_FontMap = new System.Collections.Hashtable();
        internal Hashtable WpsCellImageMap;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal LoadOptions _loadOptions;
        internal LoadDataFilterOptions loadFilters;
        internal FormulaParseRelInfo formulaParser;
        internal ArrayList ExternalRefList = new ArrayList();
        internal bool hasHandler;
        internal String RevisionHeaderPartName;
        internal String RevisionUserPartName;
        internal List<string> RevisionLogs;

        internal String SharedStringsName;
        public void Close()
        {
            Dispose();
        }
        /// <summary>
        /// Only clears references. The sheet-info methods then fail on null maps, while GetMapXf
        /// and IsSameAsDefaultXf fall back to their out-of-range answers.
        /// </summary>
        public void Dispose()
        {
            _bookRelsMap = null;
            _fontList = null;
            _loadOptions = null;
            _pivotCacheList = null;
            ImagePoolMap = null;
            ExternalRefList = null;
            m_FontMap = null;
            SameDefaultXfMap = null;
            SheetInfoMap = null;
            SheetInfos = null;
            SlicerCacheRels = null;
            TimelineCacheRels = null;
            this.Workbook = null;
            XfIdMap = null;
            ProcessedEntries = null;
            System.GC.SuppressFinalize(this);
            
        }
        internal DataImpWhole(Workbook workbook)
            : this(workbook, null)
        {
        }

        
        

        /// <summary>
        /// Returns -1 both for indexes outside the map, including before InitXFMap, and for indexes
        /// never given a mapping.
        /// </summary>
        internal int GetMapXf(int xf)
        {
            if (xf < 0 || XfIdMap == null || xf >= XfIdMap.Length)
            {
                return -1;
            }
            return XfIdMap[xf];
        }
        /// <summary>
        /// Must run before AddXFMap and AddSameDefaultXfMap, which do not check the key themselves;
        /// AddXFMap throws IndexOutOfRangeException for a key outside 0 to count-1.
        /// </summary>
        internal void InitXFMap(int count)
        {
            XfIdMap = new int[count];
            SameDefaultXfMap = Aspose.Cells.Collections.BoolArray.CreateBoolArray(count);
            for (int i = 0; i < count; i++)
            {
                XfIdMap[i] = -1;
            }
        }
        internal void AddXFMap(int key, int v)
        {
            XfIdMap[key] = v;
        }

        internal void AddSameDefaultXfMap(int key, bool v)
        {
            SameDefaultXfMap[key] = v;
        }
        /// <summary>
        /// Out-of-range indexes count as matching the default style. The range test uses XfIdMap's
        /// length because InitXFMap creates both arrays with the same count.
        /// </summary>
        internal bool IsSameAsDefaultXf(int xf)
        {
            if (xf < 0 || XfIdMap == null || xf >= XfIdMap.Length)
            {
                return true;
            }
            return SameDefaultXfMap[xf];
        }

        internal DataImpWhole(Workbook workbook, LoadOptions loadOptions)
        {
            Workbook = workbook;
            SheetInfos = new ArrayList();
            SheetInfoMap = new Hashtable();
            ImagePoolMap = new Hashtable();
            _loadOptions = loadOptions;
            // Without load options every data filter is on, no light-cells handler is assumed, and
            // formulas are parsed on open.
            if (loadOptions == null)
            {
                this.loadFilters = LoadDataFilterOptions.All;
                this.hasHandler = false;
            }
            else
            {
                this.loadFilters = loadOptions.LoadFilter.LoadDataFilterOptions;
                this.hasHandler = loadOptions.LightCellsDataHandler != null;
                this.ParseFormula = loadOptions.ParsingFormulaOnOpen;
            }
            SheetCodeNameMap = new Hashtable();
            WpsCellImageMap = new Hashtable();
        }
        /// <summary>
        /// Called lazily by the ParseShapeFormula overloads. The parser is then reused, so its
        /// sheet and owner are reset on every call.
        /// </summary>
        internal void InitFormulaParser()
        {
            formulaParser = new FormulaParseRelInfo(Workbook, CellsProcessType.Loading, false, Workbook.FileFormat);
            formulaParser.ExceptionForInvalid = false;
        }
        internal byte[] ParseShapeFormula(Aspose.Cells.Drawing.Shape shape,
            string formula)
        {
            // Null or empty formula text yields null without creating the parser.
            if (string.IsNullOrEmpty(formula))
            {
                return null;
            }
            if (formulaParser == null)
            {
                InitFormulaParser();
            }
            // Because one parser serves every call, it is pointed at this shape's worksheet and at
            // the shape before parsing.
            formulaParser.ResetSheet(shape.Worksheet);
            formulaParser.SetOwner(shape);

            return formulaParser.Parse(formula, true);
        }
        /// <summary>
        /// Like the shape overload, this one resets the parser's sheet before the owner is set.
        /// </summary>
        internal byte[] ParseShapeFormula(FormulaOwnerType ownerType, Object o, Worksheet sheet, string formula)
        {
            if (string.IsNullOrEmpty(formula))
            {
                return null;
            }
            if (formulaParser == null)
            {
                InitFormulaParser();
            }
            formulaParser.ResetSheet(sheet);
            formulaParser.SetOwner(ownerType, o);
            return formulaParser.Parse(formula, true);
        }

        internal void RepairSheetInfo(int localSheetId, string zeName)
        {
            // Reuses the record already registered for this id, or creates one without a
            // worksheet. Only a new record is inserted into the list and map, so an existing one
            // keeps its position.
            bool isNew = false;
            DataImpWorksheet tpWs = (DataImpWorksheet)SheetInfoMap[localSheetId];
            if (tpWs == null)
            {
                isNew = true;
                tpWs = new DataImpWorksheet(this, null);
            }
            tpWs.LocalSheetId = localSheetId;
            // Entries holds the part name, its relationships part and its folder:
            // "xl/worksheets/sheet3.xml" gives "xl/worksheets/_rels/sheet3.xml.rels" and
            // "xl/worksheets". A name without '/' makes Substring throw.
            tpWs.Entries = new string[3];
            tpWs.Entries[0] = zeName;
            int index = zeName.LastIndexOf('/');
            string folderName = zeName.Substring(0, index);
            tpWs.Entries[1] = folderName + "/_rels/" + zeName.Substring(index + 1) + ".rels";
            tpWs.Entries[2] = folderName;
            if (isNew)
            {
                int i;
                // Scans from the end for the last record whose id is not greater, which keeps
                // SheetInfos sorted by LocalSheetId. With ids 0, 2, 5, a new 3 goes at index 2;
                // equal ids go after existing ones.
                for (i = SheetInfos.Count - 1; i >= 0; i--)
                {
                    DataImpWorksheet item = (DataImpWorksheet)SheetInfos[i];
                    if (item.LocalSheetId <= localSheetId)
                    {
                        break;
                    }
                }
                SheetInfos.Insert(i + 1, tpWs);
                SheetInfoMap.Add(localSheetId, tpWs);
            }
        }
        internal void InsertSheetInfo(int localSheetId, string zeName)
        {
            // Uses the same path derivation and ordered insert as RepairSheetInfo but always
            // creates a record, so Hashtable.Add throws ArgumentException if the id is already
            // registered.
            DataImpWorksheet tpWs = new DataImpWorksheet(this, null);
            tpWs.LocalSheetId = localSheetId;
            tpWs.Entries = new string[3];
            tpWs.Entries[0] = zeName;
            int index = zeName.LastIndexOf('/');
            string folderName = zeName.Substring(0, index);
            tpWs.Entries[1] = folderName + "/_rels/" + zeName.Substring(index + 1) + ".rels";
            tpWs.Entries[2] = folderName;
            int i;
            for (i = SheetInfos.Count - 1; i >= 0; i--)
            {
                DataImpWorksheet item = (DataImpWorksheet)SheetInfos[i];
                if (item.LocalSheetId <= localSheetId)
                {
                    break;
                }
            }
            SheetInfos.Insert(i + 1, tpWs);
            SheetInfoMap.Add(localSheetId, tpWs);
        }

        internal void AddSheetInfo(Worksheet worksheet, int localSheetId, string sheetId, string rId)
        {
            int id = 0;
            if (!string.IsNullOrEmpty(sheetId))
            {
                id = OpenXMLUtil.ParseInt(sheetId);
            }
            if (id < 1)
            {
                id = SheetInfos.Count + 1;
            }
            // A missing relationship id is flagged on the worksheet's kept OpenXML data.
            if (string.IsNullOrEmpty(rId))
            {
                worksheet.OpenXMLKeepData.NoRid = true;
            }

            DataImpWorksheet tpWs = new DataImpWorksheet(this, worksheet);
            tpWs.LocalSheetId = localSheetId;
            tpWs.SheetId = sheetId;
            tpWs.RId = rId;
            // Appended without ordering, unlike the repair and insert paths; a duplicate
            // localSheetId makes the map's Add throw.
            SheetInfos.Add(tpWs);

            SheetInfoMap.Add(localSheetId, tpWs);
        }

        /// <summary>
        /// Returns null for unknown ids, and also for records that RepairSheetInfo or
        /// InsertSheetInfo newly created, whose Worksheet is null.
        /// </summary>
        internal Worksheet GetSheetByLocalSheetId(int localSheetId)
        {
            if (SheetInfoMap.ContainsKey(localSheetId) == false)
            {
                return null;
            }
            return ((DataImpWorksheet)SheetInfoMap[localSheetId]).Worksheet;
        }

        internal Hashtable BookRelsMap
        {
            get
            {
                return _bookRelsMap;
            }
            set
            {
                _bookRelsMap = value;
            }
        }

        internal Hashtable FontMap
        {
            get
            {
                return m_FontMap;
            }
            set
            {
                m_FontMap = value;
            }
        }

        internal String WebExtensionTaskPanes;
        internal ArrayList WebExtensions;

        internal string ThreadedCommentAuthors;

        internal Hashtable SheetCodeNameMap;

        internal bool IsKnownFontConst;

        internal ArrayList SlicerCacheRels;

        internal Hashtable WebExtensionMap;


        internal ArrayList TimelineCacheRels;
    }
}
