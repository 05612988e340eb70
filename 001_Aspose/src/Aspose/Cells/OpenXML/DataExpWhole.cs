/*
 * Builds the list of package parts for saving a workbook as an XML or binary spreadsheet package,
 * or for exporting the drawing of a single shape. Unless told it is a part, the main constructor
 * runs Init, which calls one Init* step per feature. Each step pairs a part name with an
 * AbstractEntryWriter through AddEntry, adds a relationship to the workbook or package
 * relationship map, and registers a Default or Override content type. EntryMap and EntryWriterList
 * form the shared registry: names are stored lowercased, names kept from the loaded package are
 * reserved first, and GetEntryName picks the next free numbered name. _isXml comes from the file
 * format and chooses throughout between XML writers with ".xml" names and binary writers with
 * ".bin" names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Drawing;
using Aspose.Cells.Helper;
using Aspose.Cells.Markup;
using Aspose.Cells.Metas;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.Pivot;
using Aspose.Cells.Properties;
using Aspose.Cells.RichDatas;
using Aspose.Cells.Revisions;
using Aspose.Cells.Xml;
using Aspose.Cells.Vba;
using Aspose.Cells.Converter;
using Aspose.Cells.Zip;
using Aspose.Cells.Slicers;
using Aspose.Cells.Timelines;
using Aspose.Cells.WebExtensions;
using Aspose.Cells.FeaturePropertyBags;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Class for expanding a whole workbook.
    /// </summary>
    internal class DataExpWhole : IDisposable
    {
        /// <summary>
        /// Workbook being exported; set by both constructors and cleared by Dispose.
        /// </summary>
        [CXXRawPointerMember]
        internal Workbook Workbook;
        /// <summary>
        /// Result of WorksheetCollection.PrepareSave, or a new GlobalExpData when that returns
        /// null; only Init sets it.
        /// </summary>
        internal GlobalExpData globalExpData;
        /// <summary>
        /// One DataExpWorksheet per exported sheet in workbook order, including very hidden sheets
        /// that get no relationship; the shape constructor leaves it null.
        /// </summary>
        internal ArrayList DataExpWorksheetList;
        internal DataExpStyles StylesInfo;
        /// <summary>
        /// Filled by InitImage(true): one-based header/footer image pool index to media file name.
        /// </summary>
        internal Hashtable HFImageFileNameMap;
        /// <summary>
        /// DataPivotCache items added by InitPivotCache and searched by GetDataPivotCache; null
        /// until the first cache is exported.
        /// </summary>
        internal ArrayList DataPivotCaches;
        /// <summary>
        /// Registry of used part names keyed by lowercased name. The value is the writer's index in
        /// EntryWriterList, or an EmptyEntryWriter for a name kept from the loaded package; either
        /// way the name counts as taken.
        /// </summary>
        private Hashtable EntryMap;
        private FileFormatType _fileFormatType;
        /// <summary>
        /// Set in Init only when the save options carry a light-cells data provider and processing
        /// is allowed.
        /// </summary>
        internal LightCellsExpData _lightCellsExpData;
        /// <summary>
        /// Calculation context created by InitFormulaCalculator; Dispose disposes it rather than
        /// only dropping it.
        /// </summary>
        internal FormulaCalcRelInfo FormulaCalculator;
        /// <summary>
        /// Created on first use by GetShapeFormula through InitFormulaBuilder.
        /// </summary>
        internal FormulaBuildRelInfo FormulaBuilder;
        /// <summary>
        /// Save options given to the constructor; Init reads SaveFormat and other settings from
        /// them.
        /// </summary>
        [CXXRawPointerMember]
        internal SaveOptions _saveOptions;
        /// <summary>
        /// Today's date as yyyyMMdd, passed to NodeHeaderName.IsInnerEval in Init.
        /// </summary>
        private string currentDate;
        /// <summary>
        /// Relationship type strings chosen by InitCompliance: Strict2008Rel for strict compliance,
        /// Ecma376Rel otherwise.
        /// </summary>
        internal AbstractRel RelHelper;
        internal AbstractSchemas SchemasHelper;
        /// <summary>
        /// Value from XlsxCharsUtil.GetEvalFlags; Init tests its low two bits before the date
        /// check.
        /// </summary>
        private int EvalFlags;
        /// <summary>
        /// Workbook relationship ids of slicer cache parts, split between the two lists by each
        /// cache's Uri in InitSliceCaches.
        /// </summary>
        internal List<string> X14SlicerCacheRelIds;
        internal List<string> X15SlicerCacheRelIds;
        /// <summary>
        /// Pairs of timeline cache Uri and workbook relationship id, built by InitTimelineCaches.
        /// </summary>
        internal List<ExtRel> ExtRels;
        /// <summary>
        /// Set only when InitMetadata exports cell pictures under _WpsCompatibility.
        /// </summary>
        internal List<WpsCellImageData> wpsCellImageDatas;
        /// <summary>
        /// Zero-based web extension position mapped to its part name; filled by InitWebExtensions
        /// and read back for task panes.
        /// </summary>
        internal Hashtable WebExtensionMap;

        /// <summary>
        /// Filled by InitImage(false): one-based drawing image pool index to media file name, with
        /// gaps where an image was skipped.
        /// </summary>
        internal Hashtable ImageFileNameMap = new Hashtable();
        /// <summary>
        /// Writers in registration order; EntryMap values index into this list.
        /// </summary>
        internal List<AbstractEntryWriter> EntryWriterList = new List<AbstractEntryWriter>();
        internal int PivotTableFnSuffix = 1;
        /// <summary>
        /// When false, no VBA parts are written and the workbook part gets a content type without
        /// macros.
        /// </summary>
        internal bool IsExpMacro = true;
        /// <summary>
        /// Package the workbook was loaded from, as passed to the main constructor.
        /// </summary>
        [CXXRawPointerMember]
        internal ZipFile _originZipFile = null;
        internal List<DataContentType> ContentTypeList = new List<DataContentType>();
        /// <summary>
        /// Extension for numbered parts; the main constructor sets ".bin" for Xlsb.
        /// </summary>
        internal string _defaultExtention = ".xml";
        internal string _defaultRelExtention = ".xml.rels";
        /// <summary>
        /// False only for Xlsb; chooses XML writers and XML content types.
        /// </summary>
        internal bool _isXml = true;
        internal int ExternalLinkStartRid = 0;
        internal int PrintInfoIndex = 1;
        internal int MaxActiveXId = 1;
        internal int CtrPropId = 1;
        internal int OleObjectIndex = 1;
        /// <summary>
        /// XML styles writer shared with the sheet, shared-string, revision and rich-data writers;
        /// stays null for binary saves.
        /// </summary>
        internal ExpStyles expStyles = null;
        internal bool CheckCalcChain = true;
        internal int CustomXmlShapeId = 0;
        /// <summary>
        /// Content type for ".bin" parts: the kept "bin" Default in XML mode, which may be null, or
        /// the main binary type in binary mode.
        /// </summary>
        internal string BinContentType = null;
        internal bool HasDefultVml = false;

        /// <summary>
        /// Same as Dispose.
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }

        /// <summary>
        /// Drops references so the export graph can be collected; worksheets and the formula
        /// calculator are disposed, not only released. A second call finds those fields null and
        /// skips them.
        /// </summary>
        public void Dispose()
        {
            this._lightCellsExpData = null;
            this._saveOptions = null;
            this._originZipFile = null;
            this.ContentTypeList = null;
            if (this.DataExpWorksheetList != null)
            {
                // Disposes sheets from the last one to the first.
                for (int i = this.DataExpWorksheetList.Count - 1; i >= 0; i--)
                {
                    ((DataExpWorksheet)this.DataExpWorksheetList[i]).Dispose();
                }
            }
            this.DataExpWorksheetList = null;
            this.DataPivotCaches = null;
            this.EntryMap = null;
            this.ExternalReferenceRIdMap = null;
            if (this.FormulaCalculator != null)
                this.FormulaCalculator.Dispose();
            this.FormulaCalculator = null;
            this.globalExpData = null;
            this.HFImageFileNameMap = null;
            this.ImageFileNameMap = null;
            this.StylesInfo = null;
            this.Workbook = null;
            this.WorkbookRelMap = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets up a drawing-only export for one shape. The output is always XML, a fresh EntryMap
        /// is created, and compliance is chosen before InitDrs builds the drawing parts.
        /// </summary>
        internal DataExpWhole(Aspose.Cells.Drawing.Shape shape, bool isSaving, SaveOptions saveOptions)
        {
            currentDate = DateTime.Now.ToString("yyyyMMdd");
            this._defaultExtention = ".xml";
            this._isXml = true;
            _saveOptions = saveOptions;
            this.Workbook = shape.Sheets.Workbook;
            this.EntryMap = new Hashtable();

            this.InitCompliance();

            this.InitDrs(shape, isSaving);
        }


        /// <summary>
        /// Registers the parts for a single shape's drawing. When isSaving is true, the package
        /// relationship part and the rels and xml Defaults are added first. DataExpDrawing then
        /// adds its own parts and content types, and [Content_Types].xml is registered last.
        /// </summary>
        private void InitDrs(Aspose.Cells.Drawing.Shape shape, bool isSaving)
        {
            //movition：比较xlsx看来，pic引用在./media，drawingML式的文件引用在../media，现在默认指定为./media.

            MediaPathHeader = "media/";

            

            if (isSaving)
            {
                RelEntryWriter rels = new RelEntryWriter(pkgRels);
                AddEntry("_rels/.rels", rels);

                this.AddContentType(true, "rels", "application/vnd.openxmlformats-package.relationships+xml");
                this.AddContentType(true, "xml", "application/xml");
            }

            DataExpDrawing expDrawing = new DataExpDrawing(this, shape, isSaving);

            //Clause 13.3.5 shows the content-type file format.
            //The ContentTypeList has already added in DataExpDrawing.
            ExpContentTypes expContentTypes = new ExpContentTypes(this);
            this.AddEntry("[Content_Types].xml", expContentTypes);

        }

        /// <summary>
        /// Picks the relationship and schema helpers. With OoxmlSaveOptions, any save format other
        /// than Xlsx first forces the workbook's Compliance to Ecma376_2006, so the Strict helpers
        /// are used only for an Xlsx save whose compliance is Iso29500_2008_Strict. Any other save
        /// options get the Ecma376 helpers.
        /// </summary>
        private void InitCompliance()
        {
            if (this._saveOptions != null && this._saveOptions is OoxmlSaveOptions)
            {
                if (this._saveOptions.SaveFormat != Aspose.Cells.SaveFormat.Xlsx)
                {
                    // Writes to the workbook's own settings, so the change stays after the export.
                    this.Workbook.Settings.Compliance = Aspose.Cells.OoxmlCompliance.Ecma376_2006;
                }
                switch (this.Workbook.Settings.Compliance)
                {
                    case Aspose.Cells.OoxmlCompliance.Iso29500_2008_Strict:
                            this.RelHelper = new Strict2008Rel();
                            this.SchemasHelper = new Strict2008Schemas();
                            break;
                    default:
                            this.RelHelper = new Ecma376Rel();
                            this.SchemasHelper = new Ecma376Schemas();
                            break;
                }
            }
            else
            {
                this.RelHelper = new Ecma376Rel();
                this.SchemasHelper = new Ecma376Schemas();
            }
        }

        /// <summary>
        /// Main constructor. Format-dependent state (_isXml and the two extensions) and the
        /// compliance helpers are set before Init, because every Init* step reads them. With isPart
        /// true, Init is skipped and the registry stays empty for a caller that adds only selected
        /// entries.
        /// </summary>
        [CXXAvoidDisposingInConstructor]
        internal DataExpWhole(Workbook workbook, ZipFile originZipFile, bool isExpMacro, FileFormatType fileFormatType, SaveOptions saveOptions, bool isPart)
        {
            currentDate = DateTime.Now.ToString("yyyyMMdd");
            XlsxCharsUtil charsUtil = new XlsxCharsUtil();
            this.EvalFlags = charsUtil.GetEvalFlags(workbook, 4, fileFormatType);
            this.Workbook = workbook;
            this._originZipFile = originZipFile;
            this.IsExpMacro = isExpMacro;
            // Only Xlsb is binary: Xlsm or Xltx give ".xml" and ".xml.rels", while Xlsb gives
            // ".bin" and ".bin.rels".
            this._isXml = fileFormatType != FileFormatType.Xlsb;
            this._defaultExtention = this._isXml ? ".xml" : ".bin";
            this._defaultRelExtention = this._isXml ? ".xml.rels" : ".bin.rels";
            this._fileFormatType = fileFormatType;
            this._saveOptions = saveOptions;
            this.InitCompliance();
            this.EntryMap = new Hashtable();
            this.DataExpWorksheetList = new ArrayList();
            if (!isPart)
            {
                this.Init();
            }
        }

        /// <summary>
        /// Adds a relationship to the package-level map that InitPkgRels writes as _rels/.rels.
        /// </summary>
        internal void AddPkgRel( string relType, string target, string targetMode)
        {
            this.pkgRels.Add(relType, target, targetMode);
        }

        /// <summary>
        /// Prefix for media relationship targets; the shape constructor changes it to "media/".
        /// </summary>
        internal string MediaPathHeader = "../media/";

        /// <summary>
        /// Package-level relationships. InitWorkbook, InitDocumentProperties, InitCustomUI,
        /// InitLabelInfo and the task pane step add to it, and it is written as _rels/.rels.
        /// </summary>
        RelHashMap pkgRels = new RelHashMap();
        
        /// <summary>
        /// Copies package relationships kept from the loaded file into pkgRels, then registers
        /// _rels/.rels. Init calls this last, so the map already holds what the earlier steps
        /// added.
        /// </summary>
        internal void InitPkgRels()
        {
            if (this.Workbook.OpenXMLKeepData!= null && this.Workbook.OpenXMLKeepData.PackageRelList.Count > 0)
            {
                for (int r = 0; r < this.Workbook.OpenXMLKeepData.PackageRelList.Count; r++)
                {
                    DataRelationship dataRel = (DataRelationship)this.Workbook.OpenXMLKeepData.PackageRelList[r];
                    this.pkgRels.Add(dataRel.Type, dataRel.Target, dataRel.TargetMode);
                }
            }
            RelEntryWriter rels = new RelEntryWriter(pkgRels);
            this.AddEntry("_rels/.rels", rels);
        }

        /// <summary>
        /// One calculation per call, with recursion off and errors ignored.
        /// </summary>
        internal void InitFormulaCalculator()
        {
            CalculationOptions calcOptions = new CalculationOptions();
            calcOptions.InnerRecursive = false;
            calcOptions.InnerIgnoreError = true;
            this.FormulaCalculator = new FormulaCalcRelInfo(this.Workbook, FormulaProcessType.CalcSingle, calcOptions);
        }


        /// <summary>
        /// Builds formula text in saving mode for the target format; ExceptionForInvalid false
        /// keeps invalid tokens from throwing.
        /// </summary>
        internal void InitFormulaBuilder()
        {
            this.FormulaBuilder = new FormulaBuildRelInfo(this.Workbook, CellsSs.CellsProcessType.Saving, false, _fileFormatType);
            this.FormulaBuilder.ExceptionForInvalid = false;
        }

        /// <summary>
        /// Turns a shape's parsed formula bytes into text in the context of the shape's worksheet.
        /// The builder is created once and retargeted on each call. The first character written to
        /// the buffer is dropped, so a buffer of length 0 or 1 yields null, as does null data.
        /// </summary>
        internal string GetShapeFormula( Aspose.Cells.Drawing.Shape shape, byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            if (this.FormulaBuilder == null)
            {
                InitFormulaBuilder();
            }

            this.FormulaBuilder.ResetSheet(shape.Worksheet);
            this.FormulaBuilder.SetOwner(FormulaOwnerType.Shape, shape);
            int startIndexOfData = 0;
            StringBuilder formulaStr = new StringBuilder(data.Length);
            this.FormulaBuilder.ConvertToBuffer(data, startIndexOfData, data.Length, formulaStr);
            if (formulaStr.Length > 1)
            {
                return formulaStr.ToString(1, formulaStr.Length -1);
            }

            return null;
        }

        /// <summary>
        /// Registers one part per slicer cache, named xl/slicerCaches/slicerCache1, 2 and so on,
        /// stepping over names already taken. Each part gets a workbook relationship and an
        /// override. Its relationship id goes to X14SlicerCacheRelIds when the cache Uri equals the
        /// literal below, otherwise to X15SlicerCacheRelIds. Both lists stay null when there are no
        /// caches.
        /// </summary>
        private void InitSliceCaches()
        {
            SlicerCacheCollection slicerCaches = this.Workbook.Worksheets.GetInternalSlicerCaches();
            if (slicerCaches == null || slicerCaches.Count == 0)
                return;
            this.X14SlicerCacheRelIds = new List<string>();
            this.X15SlicerCacheRelIds = new List<string>();
            int count = slicerCaches.Count;
            int i = 1;
            for (int p = 0; p < count; p++)
            {
                SlicerCache slicercache = slicerCaches[p];
                AbstractEntryWriter writer = null;                
                if (this._isXml)
                {
                    writer = new ExpSlicerCache(slicercache);
                }
                else
                {
                    writer = new XlsbSlicerCacheWriter(slicercache);
                }
                // AddEntry returns the id it used, not the next one. Passing it back makes
                // GetEntryName try that id first and step past it, because it is now taken.
                i = AddEntry("xl/slicerCaches/slicerCache", _defaultExtention, i, writer);
                string id = this.AddWorkbookRelList("http://schemas.microsoft.com/office/2007/relationships/slicerCache", "slicerCaches/" + writer.FileName).Id;

                if (slicercache.Uri == "{BBE1A952-AA13-448e-AADC-164F8A28A991}")
                {
                    this.X14SlicerCacheRelIds.Add(id);
                }
                else
                {
                    this.X15SlicerCacheRelIds.Add(id);
                }
                this.AddOverride(writer.ContentPartName, (this._isXml ? "application/vnd.ms-excel.slicerCache+xml" : "application/vnd.ms-excel.slicerCache"));
            }
        }

        /// <summary>
        /// Follows the InitSliceCaches pattern for timeline caches, but always with the XML writer
        /// and ".xml" names, even for binary saves.
        /// </summary>
        private void InitTimelineCaches()
        {
            TimelineCacheCollection timelineCaches = this.Workbook.Worksheets.GetInternalTimelineCaches();
            if (timelineCaches == null || timelineCaches.Count == 0)
                return;
            this.ExtRels = new List<ExtRel>();
            int count = timelineCaches.Count;
            int i = 1;
            for (int p = 0; p < count; p++)
            {
                TimelineCache timelineCache = timelineCaches[p];
                AbstractEntryWriter writer = null;
                writer = new ExpTimelineCache(timelineCache);
                i = AddEntry("xl/timelineCaches/timelineCache", ".xml", i, writer);
                string id = this.AddWorkbookRelList("http://schemas.microsoft.com/office/2011/relationships/timelineCache", "timelineCaches/" + writer.FileName).Id;
                this.ExtRels.Add(new ExtRel(timelineCache.Uri, id));

                this.AddOverride(writer.ContentPartName, "application/vnd.ms-excel.timelineCache+xml");
            }
        }

        /// <summary>
        /// Counters for numbered part names handed to other writers; each GetAndIncrease* method
        /// returns the current value, then adds one.
        /// </summary>
        private int _vmlDrawingFnIndex = 1;
        private int _drawingFnIndex = 1;
        private int _tableFnIndex = 1;
        private int _tableSingleCellsFnIndex = 1;
        private int _chartFnIndex = 1;
        internal int _themeOverrideIndex = 1;
        private int _sheetCustPrptsFnIndex = 1;

        internal int GetAndIncreaseVmlDrawingFnIndex()
        {
            return this._vmlDrawingFnIndex++;
        }

        internal int GetAndIncreaseDrawingFnIndex()
        {
            return this._drawingFnIndex++;
        }

        /// <summary>
        /// Offsets chart numbers by GlobalChartIdx: with GlobalChartIdx 3, the first call returns 4
        /// and the next returns 5.
        /// </summary>
        internal int GetAndIncreaseKeepChartFnIndex()
        {
            return this.GlobalChartIdx + this._chartFnIndex++;
        }

        internal int GetAndIncreaseSheetCustPrptsFnIndex()
        {
            return this._sheetCustPrptsFnIndex++;
        }

        internal int GetAndIncreaseTableFnIndex()
        {
            return this._tableFnIndex++;
        }

        /// <summary>
        /// Read and written by callers that advance the single-cell table numbering themselves.
        /// </summary>
        internal int TableSingleCellsFnIndex 
        {
            get
            {
                return this._tableSingleCellsFnIndex;
            }
            set
            {
                this._tableSingleCellsFnIndex = value;
            }
        }


        /// <summary>
        /// Creates a DataExpWorksheet for each sheet in order and registers its part, workbook
        /// relationship, override and per-sheet relationship part. fnIndex counts every sheet,
        /// while worksheets, chart sheets, dialog sheets and macro sheets each keep their own file
        /// counter. Sheets Worksheet, Chart, Worksheet give worksheets/sheet1, chartsheets/sheet1
        /// and worksheets/sheet2, with fnIndex 1, 2 and 3. Must run after InitStyles, because the
        /// XML writers take StylesInfo and expStyles.
        /// </summary>
        private void InitSheets()
        {
            int fnIndex = 1;
            int normalSheetIndex = 1;
            int chartIndex = 1;
            int dialogIndex = 1;
            int macroIndex = 1;
            for (int s = 0; s < this.Workbook.Worksheets.Count; s++)
            {
                Worksheet ws = this.Workbook.Worksheets[s];
                DataExpWorksheet dataExpWs = null;
                string relPath = null;
                string partPath = null;
                string contentType = null;

                AbstractEntryWriter writer = null;

                // A very hidden sheet that had no relationship id in the loaded file still gets
                // sheet data and uses up a worksheet number, but no part, relationship or content
                // type is registered for it.
                if (ws.IsVeryHidden
                    && ws.OpenXMLKeepData != null
                    && ws.OpenXMLKeepData.NoRid)
                {
                    dataExpWs = new DataExpWorksheet(this, ws, fnIndex, normalSheetIndex);
                    this.DataExpWorksheetList.Add(dataExpWs);
                    normalSheetIndex++;
                    fnIndex++;
                    continue;
                }

                switch (ws.Type)
                {
                    case SheetType.Chart:
                        dataExpWs = new DataExpWorksheet(this, ws, fnIndex, chartIndex);
                        this.DataExpWorksheetList.Add(dataExpWs);
                        relPath = "chartsheets/sheet" + PalFormatter.IntToStr(chartIndex) + this._defaultExtention;
                        dataExpWs.RId = this.AddWorkbookRelList(this.RelHelper.Chartsheet, relPath).Id;
                        fnIndex++;
                        contentType = this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml" : "application/vnd.ms-excel.chartsheet";
                        partPath = "xl/chartsheets/_rels/sheet" + OpenXMLUtil.CvtToString(chartIndex) + this._defaultRelExtention;
                        chartIndex++;
                        if (this._isXml)
                        {
                            writer = new ExpChartSheet(dataExpWs);
                        }
                        else
                        {
                            writer = new XlsbChartSheetWriter(this, dataExpWs);
                        }
                        break;
                    case SheetType.Dialog:
                        dataExpWs = new DataExpWorksheet(this, ws, fnIndex, dialogIndex);
                        this.DataExpWorksheetList.Add(dataExpWs);
                        relPath = "dialogsheets/sheet" + OpenXMLUtil.CvtToString(dialogIndex) + this._defaultExtention;
                        dataExpWs.RId = this.AddWorkbookRelList(this.RelHelper.Dialogsheet, relPath).Id;
                        fnIndex++;
                        contentType = this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.dialogsheet+xml" : "application/vnd.ms-excel.dialogsheet";
                        partPath = "xl/dialogsheets/_rels/sheet" + OpenXMLUtil.CvtToString(dialogIndex) + this._defaultRelExtention;
                        dialogIndex++;
                        if (this._isXml)
                        {
                            // In XML mode this cast requires the save options to be
                            // OoxmlSaveOptions; dialog sheets use the worksheet writer.
                            writer = new ExpWorksheet(dataExpWs, this.StylesInfo, (OoxmlSaveOptions)this._saveOptions, this.expStyles);
                        }
                        else
                        {
                            writer = new XlsbWorksheetWriter(this, dataExpWs);
                        }
                        break;
                    case SheetType.InternationalMacro:
                    case SheetType.BIFF4Macro:
                        dataExpWs = new DataExpWorksheet(this, ws, fnIndex, macroIndex);
                        this.DataExpWorksheetList.Add(dataExpWs);
                        relPath = "macrosheets/sheet" + OpenXMLUtil.CvtToString(macroIndex) + this._defaultExtention;
                        // International and BIFF4 macro sheets share the macrosheets folder and
                        // its counter, but get different relationship types.
                        dataExpWs.RId = this.AddWorkbookRelList(ws.Type == SheetType.InternationalMacro ?
                            this.RelHelper.IntlMacrosheet : this.RelHelper.XlMacrosheet, relPath).Id;
                        fnIndex++;
                        if (ws.Type == SheetType.InternationalMacro)
                        {
                            // This content type is used for both XML and binary targets.
                            contentType = "application/vnd.ms-excel.intlmacrosheet+xml";
                        }
                        else
                        {
                            contentType = this._isXml ? "application/vnd.ms-excel.macrosheet+xml" : "application/vnd.ms-excel.macrosheet";
                        }
                        partPath = "xl/macrosheets/_rels/sheet" + OpenXMLUtil.CvtToString(macroIndex) + this._defaultRelExtention;
                        if (this._isXml)
                        {
                            writer = new ExpWorksheet(dataExpWs, this.StylesInfo, (OoxmlSaveOptions)this._saveOptions, this.expStyles);
                        }
                        else
                        {
                            writer = new XlsbWorksheetWriter(this, dataExpWs);
                        }
                        macroIndex++;
                        break;
                    default:
                        dataExpWs = new DataExpWorksheet(this, ws, fnIndex, normalSheetIndex);
                        this.DataExpWorksheetList.Add(dataExpWs);
                        relPath = "worksheets/sheet" + OpenXMLUtil.CvtToString(normalSheetIndex) + this._defaultExtention;
                        dataExpWs.RId = this.AddWorkbookRelList(this.RelHelper.Worksheet, relPath).Id;
                        fnIndex++;
                        contentType = this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml" : "application/vnd.ms-excel.worksheet";
                        // The relationship part name here uses dataExpWs.SheetFileId.
                        partPath = "xl/worksheets/_rels/sheet" + OpenXMLUtil.CvtToString(dataExpWs.SheetFileId) + this._defaultRelExtention;
                        if (this._isXml)
                        {
                            writer = new ExpWorksheet(dataExpWs, this.StylesInfo, (OoxmlSaveOptions)this._saveOptions, this.expStyles);
                        }
                        else
                        {
                            writer = new XlsbWorksheetWriter(this, dataExpWs);
                        }
                        normalSheetIndex++;
                        break;
                }

                this.AddOverride("/xl/" + relPath, contentType);

                this.AddEntry("xl/" + relPath, writer);
                // The sheet's relationship part is written from dataExpWs.RelList.
                RelEntryWriter rels = new RelEntryWriter(dataExpWs.RelList);
                this.AddEntry(partPath, rels);

            }
        }

        /// <summary>
        /// Maps a supbook's position in SupbookList to the workbook relationship of its external
        /// link part; skipped supbooks have no key.
        /// </summary>
        internal Hashtable ExternalReferenceRIdMap = new Hashtable();

        /// <summary>
        /// Registers one externalLinkN part for each supbook that has a non-blank URL and is a DDE
        /// link, local resource or OLE link. N counts only exported supbooks: URLs at positions 0
        /// and 2 with a blank one at 1 give externalLink1 and externalLink2. The gathered cell
        /// areas are indexed by supbook position, not by N.
        /// </summary>
        private void InitExternalLinks()
        {
            SupbookCollection supbookList = this.Workbook.Worksheets.SupbookList;
            CellAreaCollector[][] externalLinkArea = FormulaHandlerExternalAreas.Gather(this.Workbook);
            int externalLinkFileId = 0;

            for (int i = 0; i < supbookList.Count; ++i)
            {
                SupbookData eref = supbookList[i];
                if (eref.URL == null || eref.URL.Trim().Length == 0)
                    continue;
                if (eref.Type != SupbookType.DDELink
                     && eref.Type != SupbookType.LocalResources
                     && eref.Type != SupbookType.OLELink)
                     continue;


                ++externalLinkFileId;
                string externalLinkName = "externalLink" + PalFormatter.IntToStr(externalLinkFileId) + _defaultExtention;
                AbstractEntryWriter ew = null;
                if (_isXml)
                {
                    this.AddOverride("/xl/externalLinks/" + externalLinkName, "application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml");
                    ew = new ExpExternalLink(this, eref, externalLinkArea == null ? null : externalLinkArea[i]);
                }
                else
                {
                    this.AddOverride("/xl/externalLinks/" + externalLinkName, "application/vnd.ms-excel.externalLink");
                    ew = new XlsbExternLinkWriter(eref, externalLinkArea == null ? null : externalLinkArea[i]);
                }

                // DDE links return null here, so they get a link part but no relationship part.
                string[] externalLink = InitExternalLink(eref, this);
                if (externalLink != null && !string.IsNullOrEmpty(externalLink[0] ))
                {
                    string externalLinkPath = "xl/externalLinks/_rels/" + externalLinkName + ".rels";
                    RelHashMap elrels = new RelHashMap();
                    elrels.Add(externalLink[1], externalLink[0], "External");
                    if (eref.AbsoluteUrl != null)
                    {
                        // The absolute-path relationship is written with the literal id rId3.
                        elrels.Add("rId3", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath", eref.AbsoluteUrl, "External");

                    }
                    
                    RelEntryWriter rels = new RelEntryWriter(elrels);
                    
                    this.AddEntry(externalLinkPath, rels);
                }

                this.AddEntry("xl/externalLinks/" + externalLinkName, ew);
                DataRelationship drs = this.AddWorkbookRelList(this.RelHelper.ExternalLink, "externalLinks/externalLink" + PalFormatter.IntToStr(externalLinkFileId) + this._defaultExtention);
                ExternalReferenceRIdMap.Add(i, drs);
            }
        }

        /// <summary>
        /// Returns the link's target URL and relationship type for local resource and OLE link
        /// supbooks, and null for any other type. With a null expWhole, the transitional
        /// relationship types are used. For local resources, the type comes from GetUrl07 instead.
        /// After UrlHelper.UrlEncode248, a URL longer than 512 characters switches to the long-path
        /// type; an empty URL is returned unchanged.
        /// </summary>
        internal static string[] InitExternalLink(SupbookData supBook, DataExpWhole expWhole)
        {
            if (supBook.Type == SupbookType.LocalResources
                    || supBook.Type == SupbookType.OLELink)
            {
                string url = null;
                string externalLinkPathRelNs = (expWhole == null) ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink" : expWhole.RelHelper.ExternalLinkPath;

                if (supBook.Type == SupbookType.OLELink)
                {
                    supBook.Get2007LinkedData(out _, out url);
                    externalLinkPathRelNs = (expWhole == null) ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject" : expWhole.RelHelper.OleObject;
                }
                else
                {
                    string[] urlRe = supBook.GetUrl07();
                    url = urlRe[0];
                    externalLinkPathRelNs = urlRe[1];
                }
                if (!string.IsNullOrEmpty(url))
                {
                    url = UrlHelper.UrlEncode248(url);
                    if (url.Length > 512)
                    {
                        externalLinkPathRelNs = "http://schemas.microsoft.com/office/2019/04/relationships/externalLinkLongPath";
                    }
                }
                return new string[] { url, externalLinkPathRelNs };
            }
            return null;
        }

        /// <summary>
        /// Picks an unused sheet name, starting with "Evaluation Warning". On each match the suffix
        /// number grows and the scan runs again, so sheets named "Evaluation Warning" and
        /// "Evaluation Warning (1)", in that order, give "Evaluation Warning (2)".
        /// </summary>
        private static string GetEvaluationName(WorksheetCollection sheets)
        {
            string evaluationName = "Evaluation Warning";
            int evaluationIndex = 0;
            for (int i = 0; i < sheets.Count; i++)
            {
                if (sheets[i].Name == evaluationName)
                {
                    evaluationIndex++;
                    evaluationName = "Evaluation Warning (" + PalFormatter.IntToStr(evaluationIndex) + ")";
                    i = 0;
                }
            }
            return evaluationName;
        }

        /// <summary>
        /// Appends a sheet with the decoded watermark text in A5, styled 18-point bold italic blue
        /// Arial. It deselects every other sheet and makes the new sheet active.
        /// </summary>
        internal static void AddWatermark(WorksheetCollection sheets)
        {
            string wText = sheets.Workbook.AccessCache.DecodeWatermark();
            string evaluationName = GetEvaluationName(sheets);
            Worksheet evaluation = sheets.Add(evaluationName);
            Style style = new Style(evaluation.Sheets);
            style.Font.Name = "Arial";
            style.Font.Size = 18;
            style.Font.Color = System.Drawing.Color.Blue;
            style.Font.IsBold = true;
            style.Font.IsItalic = true;
            Cell cell = evaluation.Cells["A5"];
            cell.PutValue(wText);
            cell.SetStyle(style);
            // Row index 4 is zero-based: the row holding A5.
            evaluation.Cells.SetRowHeight(4, 23.25);
            // Count - 1 leaves out the sheet just added, which is last.
            for (int i = 0; i < sheets.Count - 1; i++)
            {
                sheets[i].IsSelected = false;
            }
            sheets.ActiveSheetIndex = evaluation.Index;
        }

        /// <summary>
        /// Runs every export step in a fixed order. Kept entries are reserved before any numbered
        /// name is chosen, and InitWorkbook creates the workbook relationship map before any step
        /// adds to it. Images are stored before sheets refer to them. Styles come before the
        /// sheets, shared strings and revisions that use expStyles, and the package relationships
        /// are written last.
        /// </summary>
        private void Init()
        {
            this.Workbook.PrepareSign();

            // The watermark sheet is added only when the low two bits of EvalFlags are clear and
            // IsInnerEval accepts today's date.
            if ((EvalFlags & 3) == 0)
            {
                if (NodeHeaderName.IsInnerEval(currentDate))
                {
                    AddWatermark(this.Workbook.Worksheets);
                }
            }

            this.globalExpData = this.Workbook.Worksheets.PrepareSave(this._saveOptions);

            if (this.globalExpData == null)
            {
                // SaveFormat is read here, so _saveOptions must not be null on this path.
                this.globalExpData = new GlobalExpData(this.Workbook, this._saveOptions.SaveFormat);
            }

            // Must come before any generated name is chosen, so that names from the loaded file
            // are not handed out again.
            this.AddKeepEntries();

            //导出content-types
            this.InitContentType();



            //导出workbook
            this.InitWorkbook();


            
            //导出Theme

            this.InitTheme();

            this.InitWebExtensions();

            this.InitThreadCommentAuthors();

            //导出doc props
            //docProps/core.xml, docProps/app.xml, docProps/custom.xml
            this.InitDocumentProperties();

            // Header/footer pictures first, then drawing pictures; both share one media numbering
            // counter.
            this.InitImage(true);

            this.InitImage(false);

            // Pivots
            this.InitPivotCaches();

            this.InitSliceCaches();

            this.InitTimelineCaches();

            this.InitLabelInfo();
            
            this.InitJsaProject();

            this.InitPythonProject();

            this.InitFeaturePropertyBag();

            //xl/vbaProject
            this.InitVbaProject();


            //导出 styles

            this.InitStyles();

            // The structure of sheets counter are:
            // worksheets/sheet%d.xml, %d counts only for normal sheets.
            // macrosheets/sheet%d.xml, %d counts for macro sheets only.
            // dialogsheets/sheet%d.xml, %d counts for dialog sheets only.
            this.InitSheets();

            //导出 sharedStrings

            this.InitSharedStrings();


            //导出customUI
            this.InitCustomUI();

            // Runs after the sheets; custom XML items are numbered from 1.
            this.AddCustomXmlItemRelInfo();

            //导出external link xml file(xl/externalLinks/externalLink%d.xml); This should be exported behind the worksheets.
            this.InitExternalLinks();

            // Excel 2013 External Data Connections
            this.InitConnections();

            // XmlMaps
            this.InitXmlMaps();

            // Runs after all parts above have their names.
            this.UpdateKeepRelInfo();

            //此部分应当在导出其它部分后执行，以导出Override类型到content-types.
            this.AddKeepContentTypes();

            // Light-cells export data is created only with a data provider and when processing is
            // allowed.
            if (this._saveOptions.InnerLightCellsDataProvider != null && this.Workbook.AccessCache.ProcessAllowed)
            {
                this._lightCellsExpData = new LightCellsExpDataOpenXML(this, this._saveOptions.InnerLightCellsDataProvider);
            }

            this.InitRevision();

            this.InitMetadata();

            this.InitRichData();

            this.InitPkgRels();
        }

        /// <summary>
        /// Does nothing when there are no rich values; otherwise DataExpRichData registers its own
        /// parts using expStyles.
        /// </summary>
        private void InitRichData()
        {
            RichDataSetting rdSetting = this.Workbook.Worksheets._RichData;
            if (rdSetting == null || rdSetting._Values == null || rdSetting._Values.Count == 0)
            {
                return;
            }
            DataExpRichData expRichData = new DataExpRichData(this);
            expRichData.Init(this.expStyles);
        }

        /// <summary>
        /// Registers the metadata part, as metadata.xml or metadata.bin, when MetaSettings asks for
        /// export. With _WpsCompatibility and cached rich values, each local image value that
        /// refers to a pool image also becomes an item of xl/cellimages.xml. That part, its
        /// relationship part and a workbook relationship are added only when at least one such
        /// image was found.
        /// </summary>
        private void InitMetadata()
        {
            MetaSettings metaSettings = this.Workbook.Worksheets._MetaSettings;
            if (metaSettings == null || !metaSettings.NeedToExport)
            {
                return;
            }

            if (this._isXml)
            {
                this.AddWorkbookRelList("http://schemas.openxmlformats.org/officeDocument/2006/relationships/sheetMetadata", "metadata.xml");
                this.AddOverride("/xl/metadata.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheetMetadata+xml");
                AddEntry("xl/metadata.xml", new ExpMetadata(this));
            }
            else
            {
                this.AddWorkbookRelList("http://schemas.openxmlformats.org/officeDocument/2006/relationships/sheetMetadata", "metadata.bin");
                this.AddOverride("/xl/metadata.bin", "application/vnd.ms-excel.sheetMetadata");
                AddEntry("xl/metadata.bin", new XlsbMetaWriter(this, metaSettings));
            }
            
            if (this._saveOptions._WpsCompatibility  && metaSettings._cacheRichValues != null)
            {
                wpsCellImageDatas = new List<WpsCellImageData>();
                Hashtable idMap = new Hashtable();
                RelHashMap rsRels = new RelHashMap();
                foreach (CellRichValue crv in metaSettings._cacheRichValues)
                {
                    if (crv.Type != CellRichValueType.LocalImage)
                    {
                        continue;
                    }
                    LocalImageCellValue lcv = (LocalImageCellValue)crv;
                    if (lcv.RefImageIndex == -1)
                    {
                        continue;
                    }
                    WpsCellImageData wpsCellImage = new WpsCellImageData();
                    wpsCellImageDatas.Add(wpsCellImage);
                    // Image pool maps are one-based, hence RefImageIndex + 1.
                    string idKey = DataExpDrawing.InitBlipId(lcv.RefImageIndex + 1, this.RelHelper.Image, this, idMap, rsRels);
                    DataRelationship dataRel = (DataRelationship)rsRels.Map[idKey];
                    // cellimages.xml sits directly in xl/, so a "../media/..." target is shortened
                    // to "media/...".
                    dataRel.Target = dataRel.Target.Replace("../", "");
                    wpsCellImage.Name = lcv._Name;
                    if (wpsCellImage.Name == null)
                    {
                        // A missing name becomes "ID_" plus a GUID without hyphens. It is stored
                        // back on the value so later readers see the same name.
                        string uid = (System.Guid.NewGuid()).ToString().Replace("-", "");
                        wpsCellImage.Name = "ID_" + uid;
                        lcv._Name = wpsCellImage.Name;
                    }
                    wpsCellImage.Descr = lcv.AltText;
                    wpsCellImage.RelId = idKey;
                    AbstractRefImage refImage = this.Workbook.Worksheets.DggContainer.ImagePool[lcv.RefImageIndex];
                    // -1 marks an unset position or size. A missing width or height comes from the
                    // pool image's pixel size converted to EMU.
                    if (lcv._x != -1)
                    {
                        wpsCellImage.X = lcv._x;
                    }
                    if (lcv._y != -1)
                    {
                        wpsCellImage.Y = lcv._y;
                    }
                    if (lcv._w != -1)
                    {
                        wpsCellImage.Width = lcv._w;
                    }
                    else
                    {
                        wpsCellImage.Width = UnitHelper.PixelsToEmu(refImage.Width);
                    }
                    if (lcv._h != -1)
                    {
                        wpsCellImage.Height = lcv._h;
                    }
                    else
                    {
                        wpsCellImage.Height = UnitHelper.PixelsToEmu(refImage.Height);
                    }
                }
                if (wpsCellImageDatas.Count > 0)
                {
                    AbstractEntryWriter wpsCellImageWriter = new WpsCellImageWriter(this, wpsCellImageDatas);
                    AddEntry("xl/cellimages.xml", wpsCellImageWriter);
                    this.AddOverride("/xl/cellimages.xml", "application/vnd.wps-officedocument.cellimage+xml");

                    if (rsRels.Count != 0)
                    {
                        RelEntryWriter rels = new RelEntryWriter(rsRels);
                        AddEntry("xl/_rels/cellimages.xml.rels", rels);
                    }
                    this.AddWorkbookRelList("http://www.wps.cn/officeDocument/2020/cellImage", "cellimages.xml");
                }
            }
        }

        

        /// <summary>
        /// Registers the calculation chain part for the given sheet and formula cell. The part name
        /// is fixed, so a second call would make Hashtable.Add in AddEntry throw.
        /// </summary>
        internal void InitCalcChain(Worksheet sheet, FormulaCell fc)
        {
            AbstractEntryWriter writer = null;
            string fileName = "";
            if (_isXml)
            {
                writer = new CalcChainWriter(sheet.TabId, fc, this);
                fileName = "calcChain.xml";
            }
            else
            {
                writer = new XlsbCalcChainWriter(sheet.TabId, fc);
                fileName = "calcChain.bin";
            }
            AddEntry("xl/" + fileName, writer);
            this.AddOverride("/xl/" + fileName, (_isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml" : "application/vnd.ms-excel.calcChain"));
            this.AddWorkbookRelList(this.RelHelper.CalcChain, fileName);
        }

        /// <summary>
        /// Adds the rels and xml Defaults and registers [Content_Types].xml early. The writer gets
        /// this object, while ContentTypeList keeps growing through the remaining steps.
        /// </summary>
        private void InitContentType()
        {
            this.AddDefault("rels", "application/vnd.openxmlformats-package.relationships+xml");
            this.AddDefault("xml", "application/xml");

            if (this._isXml)
            {
                // Null when the loaded package declared no "bin" Default.
                this.BinContentType = this.CheckBin();
            }
            else
            {
                this.AddDefault("bin", "application/vnd.ms-excel.sheet.binary.macroEnabled.main");
                this.BinContentType = "application/vnd.ms-excel.sheet.binary.macroEnabled.main";
            }

            ExpContentTypes expContentTypes = new ExpContentTypes(this);
            this.AddEntry("[Content_Types].xml", expContentTypes);
        }

        /// <summary>
        /// Writes the ribbon XML unchanged. The relationship type depends on whether the XML
        /// mentions the 2006 office namespace. A target or type kept from the loaded file overrides
        /// the defaults; missing values fall back to customUI/customUI.xml and the computed type.
        /// </summary>
        private void InitCustomUI()
        {
            if (string.IsNullOrEmpty(this.Workbook.RibbonXml))
            {
                return;
            }
            string target = null;
            string relType = this.Workbook.RibbonXml.IndexOf("http://schemas.microsoft.com/office/2006/") > -1 ?
                "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility" :
                "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility";
            string localRelType = relType;
            // Either kept value may be null; both cases are handled below.
            if (this.Workbook.OpenXMLKeepData != null)
            {
                target = this.Workbook.OpenXMLKeepData.CustomUITarget;
                localRelType = this.Workbook.OpenXMLKeepData.CustomUIRelType;
            }
            if (target == null)
            {
                target = "customUI/customUI.xml";
            }
            if (localRelType == null)
            {
                localRelType = relType;
            }
            this.pkgRels.Add(localRelType, target, null);

            RawEntryWriter custUIWriter = new RawEntryWriter(this.Workbook.RibbonXml);
            this.AddEntry(target, custUIWriter);
        }

        /// <summary>
        /// Writes the threaded-comment author list to xl/persons/person.xml when authors exist.
        /// </summary>
        private void InitThreadCommentAuthors()
        {
            if (this.Workbook.Worksheets._threadedCommentAuthors == null || this.Workbook.Worksheets._threadedCommentAuthors.Count == 0)
            {
                return;
            }
            ExpThreadedCommentAuthors thCmAuthors = new ExpThreadedCommentAuthors(this, this.Workbook.Worksheets._threadedCommentAuthors);
            string eName = "xl/persons/person.xml";
            AddEntry(eName, thCmAuthors);
            AddOverride("/" + eName, "application/vnd.ms-excel.person+xml");
            AddWorkbookRelList("http://schemas.microsoft.com/office/2017/10/relationships/person", "persons/person.xml");
        }

        /// <summary>Export web extension infos.</summary>
        private void InitWebExtensions()
        {
            // Each web extension becomes xl/webextensions/webextensionN.xml, with N counting from
            // 1. WebExtensionMap stores it under N-1 so task panes can find it by their zero-based
            // _webExtensionIndex.
            if (this.Workbook.Worksheets._WebExtensions != null)
            {
                WebExtensionMap = new Hashtable();
                const string targetHeader = "xl/webextensions/webextension";
                int i = 1;
                foreach (WebExtension webExtension in this.Workbook.Worksheets._WebExtensions)
                {
                    string target = targetHeader + PalFormatter.IntToStr(i) + ".xml";
                    this.AddOverride("/" + target, "application/vnd.ms-office.webextension+xml");
                    WebExtensionMap.Add(i - 1, target);

                    RelHashMap relMap = new RelHashMap();
                    string snRid = null;

                    // A snapshot image is stored as media with a relationship whose id goes to the
                    // extension writer. Without a snapshot, no relationship part is written and
                    // the id stays null.
                    if (webExtension._SnapshotData != null)
                    {
                        AbstractEntryWriter w = AddMediaEntry(webExtension._SnapshotData, ImageHelper.GetImageType(webExtension._SnapshotData));
                        DataRelationship drs = relMap.Add(this.RelHelper.Image, "../media/" + w.FileName);
                        snRid = drs.Id;
                    }
                    if (relMap.Count != 0)
                    {
                        RelEntryWriter writer = new RelEntryWriter(relMap);
                        AddEntry("xl/webextensions/_rels/webextension" + PalFormatter.IntToStr(i) + ".xml.rels", writer);
                    }

                    ExpWebExtension expWriter = new ExpWebExtension(this, webExtension, snRid);
                    AddEntry(target, expWriter);
                    i++;
                }
            }

            // The task panes part is linked from the package relationships. Each pane gets a
            // relationship to its extension by bare file name, since both parts share the
            // webextensions folder. A pane whose index maps to no extension gets no relationship.
            if (this.Workbook.Worksheets._TaskPanes != null && this.Workbook.Worksheets._TaskPanes.Count != 0)
            {
                ExpWebExtensionTaskPane expWriter = new ExpWebExtensionTaskPane(this);
                string target = "xl/webextensions/taskpanes.xml";
                AddEntry(target, expWriter);
                this.AddOverride("/" + target, "application/vnd.ms-office.webextensiontaskpanes+xml");
                this.AddPkgRel("http://schemas.microsoft.com/office/2011/relationships/webextensiontaskpanes", target, null);

                if (this.WebExtensionMap != null)
                {
                    RelHashMap relMap = new RelHashMap();
                    foreach (WebExtensionTaskPane taskpane in this.Workbook.Worksheets._TaskPanes)
                    {
                        string extTarget = (string)this.WebExtensionMap[taskpane._webExtensionIndex];
                        if (string.IsNullOrEmpty(extTarget))
                        {
                            continue;
                        }
                        string relTarget = Path.GetFileName(extTarget);
                        DataRelationship dr0 = relMap.Add("http://schemas.microsoft.com/office/2011/relationships/webextension", relTarget);
                        taskpane._webExtRelId = dr0.Id;
                    }

                    if (relMap.Count > 0)
                    {
                        RelEntryWriter writer = new RelEntryWriter(relMap);
                        AddEntry("xl/webextensions/_rels/taskpanes.xml.rels", writer);
                    }
                }
            }

        }


        /// <summary>
        /// Registers the connections part, XML or binary, when the workbook has data connections.
        /// </summary>
        private void InitConnections()
        {
            if (this.Workbook.m_connections == null || this.Workbook.m_connections.Count == 0)
            {
                return;
            }
            if (this._isXml)
            {
                this.AddWorkbookRelList(this.RelHelper.Connections, "connections.xml");
                string connTarget = "xl/connections.xml";
                ExpConnections exp = new ExpConnections(this);
                this.AddEntry(connTarget, exp);
                this.AddOverride("/xl/connections.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml");
            }
            else
            {
                this.AddWorkbookRelList(this.RelHelper.Connections, "connections.bin");
                string connTarget = "xl/connections.bin";
                XlsbExtConnectionsWriter exp = new XlsbExtConnectionsWriter(this);
                this.AddEntry(connTarget, exp);
                this.AddOverride("/xl/connections.bin", "application/vnd.ms-excel.connections");
            }
        }

        /// <summary>
        /// Registers xl/xmlMaps.xml and its workbook relationship when XML maps exist.
        /// </summary>
        private void InitXmlMaps()
        {
            if (this.Workbook.Worksheets.XmlMaps == null || this.Workbook.Worksheets.XmlMaps.Count == 0)
            {
                return;
            }

            this.AddWorkbookRelList(this.RelHelper.XmlMap, "xmlMaps.xml");
            string target = "xl/xmlMaps.xml";
            ExpXmlMaps exp = new ExpXmlMaps(this, false);
            this.AddEntry(target, exp);

        }

        /// <summary>
        /// Builds the style table used by the sheet, shared-string and revision writers. In XML
        /// mode, expStyles is both a registered entry and the object handed to those writers; in
        /// binary mode it stays null.
        /// </summary>
        private void InitStyles()
        {
            this.StylesInfo = DataExpStyles.GetDataExpStyles(this);
            if (this._isXml)
            {
                this.expStyles = new ExpStyles(this, this.StylesInfo);
                this.AddOverride("/xl/styles.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml");
                this.AddEntry("xl/styles.xml", this.expStyles);
            }
            else
            {
                this.AddOverride("/xl/styles.bin", "application/vnd.ms-excel.styles");
                this.AddEntry("xl/styles.bin", new XlsbStylesWriter(this));
            }
            this.AddWorkbookRelList(this.RelHelper.Styles, "styles" + this._defaultExtention);
        }

        /// <summary>
        /// Adds the package relationship to the main workbook part, creates WorkbookRelMap,
        /// registers its relationship part and copies relationships kept from the loaded workbook.
        /// In XML mode with IsExpMacro, Xltm, Xlam and other formats get the macro-enabled
        /// template, add-in and sheet types. Without macros, Xltx gets the template type and other
        /// formats the plain sheet type. Binary mode adds no override here.
        /// </summary>
        private void InitWorkbook()
        {
            this.pkgRels.Add(this.RelHelper.OfficeDocument, this._isXml ? "xl/workbook.xml" : "xl/workbook.bin", null);
            this.WorkbookRelMap = new RelHashMap();
            string workbookRelPath = "xl/_rels/workbook" + this._defaultExtention + ".rels";
            this.AddEntry(workbookRelPath, new RelEntryWriter(this.WorkbookRelMap));
            if (this.Workbook.OpenXMLKeepData != null && this.Workbook.OpenXMLKeepData.BookData != null)
            {
                // The second argument is 1 when ClearVolatileDependencies is set and 0 otherwise.
                this.WorkbookRelMap.AddKept(this.Workbook.OpenXMLKeepData.BookData.KeepRelInfoList, this.Workbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies ? 1 : 0);
            }



            //Workbook, this being the main entry point to spreadsheetml content. See clause 12.2.25.

            if (this._isXml)
            {
                if (IsExpMacro)
                {
                    if (this._fileFormatType == FileFormatType.Xltm)
                        this.AddOverride("/xl/workbook.xml", "application/vnd.ms-excel.template.macroEnabled.main+xml");
                    else if (this._fileFormatType == FileFormatType.Xlam)
                        this.AddOverride("/xl/workbook.xml", "application/vnd.ms-excel.addin.macroEnabled.main+xml");
                    else
                        this.AddOverride("/xl/workbook.xml", "application/vnd.ms-excel.sheet.macroEnabled.main+xml");
                }
                else
                {
                    if (this._fileFormatType == FileFormatType.Xltx)
                        this.AddOverride("/xl/workbook.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml");
                    else
                        this.AddOverride("/xl/workbook.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
                }

                ExpWorkbook exp = new ExpWorkbook(this);
                this.AddEntry("xl/workbook.xml", exp);
            }
            else
            {
                XlsbWorkbookWriter wbw = new XlsbWorkbookWriter(this);
                this.AddEntry("xl/workbook.bin", wbw);
            }
        }

        /// <summary>
        /// Always writes xl/theme/theme1.xml, even for binary saves. Relationships kept with the
        /// theme are copied. Image relationships that still carry bytes are stored again as media,
        /// and their targets are pointed at the new file.
        /// </summary>
        private void InitTheme()
        {
            string themeFName = "theme1.xml";
            string themeName = "xl/theme/" + themeFName;

            AbstractEntryWriter expTheme = new ExpTheme(this);
            this.AddEntry(themeName, expTheme);
            this.AddWorkbookRelList(this.RelHelper.Theme, "theme/" + themeFName);
            this.AddOverride(expTheme.ContentPartName, "application/vnd.openxmlformats-officedocument.theme+xml");

            DataTheme theme = this.Workbook.ThemeData;
            if (theme != null && theme._Rels != null)
            {
                string relsName = "xl/theme/_rels/" + themeFName + ".rels";
                RelHashMap relMap = new RelHashMap();
                relMap.AddKept(theme._Rels);
                expTheme = new RelEntryWriter(relMap);
                this.AddEntry(relsName, expTheme);
                foreach (DataRelationship dr in theme._Rels.Values)
                {
                    string bid = dr.Type;
                    if (bid == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image" || bid == "http://purl.oclc.org/ooxml/officeDocument/relationships/image")
                    {
                        byte[] bs = dr.Data;
                        if (bs != null)
                        {
                            expTheme = this.AddMediaEntry(bs, Aspose.Cells.Drawing.ImageHelper.GetImageType(bs));
                            dr.Target = "../media/" + expTheme.FileName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Relationship map of the workbook part; null until InitWorkbook runs.
        /// </summary>
        private RelHashMap WorkbookRelMap;

        /// <summary>
        /// Lets each sheet update its kept relationships once all parts have names.
        /// </summary>
        private void UpdateKeepRelInfo()
        {
            for (int i = 0; i < this.DataExpWorksheetList.Count; i++)
            {
                DataExpWorksheet worksheet = (DataExpWorksheet)this.DataExpWorksheetList[i];
               worksheet.UpdateKeepRelList();
            }
        }

        internal int SlicerFnIndex = 1;
        internal int TimelineFnIndex = 1;

        /// <summary>
        /// Offset added to chart numbers by GetAndIncreaseKeepChartFnIndex.
        /// </summary>
        internal int GlobalChartIdx = 0;

        /// <summary>
        /// Reserves every entry name kept from the loaded package: its lowercased name goes into
        /// EntryMap with an EmptyEntryWriter, so generated names step over it. Each kept entry is
        /// exported under its imported name. Entries in the pivotCache and pivotTables folders also
        /// get their overrides here.
        /// </summary>
        private void AddKeepEntries()
        {
            if (this.Workbook.OpenXMLKeepData == null || this.Workbook.OpenXMLKeepData.KeepEntryInfoList.Count == 0)
            {
                return;
            }
            ArrayList dataKeepEntryList = this.Workbook.OpenXMLKeepData.KeepEntryInfoList;
            for (int i = 0; i < dataKeepEntryList.Count; i++)
            {
                DataKeepEntry keepEntry = (DataKeepEntry)dataKeepEntryList[i];
                // A kept name that is already in EntryMap makes Hashtable.Add throw.
                this.EntryMap.Add(keepEntry.ImpEntryName.ToLower(), new EmptyEntryWriter());
                if (!keepEntry.Folder.Equals("pivotCache") && !keepEntry.Folder.Equals("pivotTables"))
                {
                    if (keepEntry.Folder.Equals("media"))
                    {
                        keepEntry.ExpEntryName = keepEntry.ImpEntryName;
                    }
                    else
                    {
                        keepEntry.ExpEntryName = keepEntry.ImpEntryName;
                    }
                }
                else if (keepEntry.Folder.Equals("pivotCache"))
                {
                    keepEntry.ExpEntryName = keepEntry.ImpEntryName;
                    this.AddOverride("/" + keepEntry.ExpEntryName, "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml");
                }
                else if (keepEntry.Folder.Equals("pivotTables"))
                {
                    keepEntry.ExpEntryName = keepEntry.ImpEntryName;
                    this.AddOverride("/" + keepEntry.ExpEntryName, "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml");
                }
            }
        }

        /// <summary>
        /// Next ids tried for pivot cache definition parts and record parts.
        /// </summary>
        int PivotCacheFnId = 1;
        int PivotRecordFnId = 1;

        private void InitPivotCaches()
        {
            PivotCacheCollection pivotCaches = this.Workbook.Worksheets.PivotCaches;
            int pivotCachesSize = pivotCaches.Count;
            if (pivotCachesSize == 0)
            {
                return;
            }
            for (int i = 0; i < pivotCachesSize; i++)
            {
                PivotCache cache = pivotCaches[i];
                this.InitPivotCache(cache);
            }
        }
        
        /// <summary>
        /// Skips caches without a data source and OLAP caches from xls. Registers the definition
        /// part, its override and workbook relationship, and stores the relationship id and entry
        /// name on the DataPivotCache, which joins DataPivotCaches. Records are written only when
        /// the cache is set to save data and SaveData succeeds for the target format. The
        /// definition's relationship part is written only if it has entries.
        /// </summary>
        private void InitPivotCache(PivotCache cache)
        {
            if (cache._DataSource == null || cache.IsXlsOlap)
            {
                return;
            }
            DataPivotCache dataPivotCache = new DataPivotCache(cache);
            string entryHeader = "xl/pivotCache/pivotCacheDefinition";
            // The null check below allows Init to return no relationship map.
            RelHashMap pcdRels = dataPivotCache.Init(this._isXml, this);
            AbstractEntryWriter expFetcher = null;
            if (_isXml)
            {
                expFetcher = new ExpPivotCacheDefinition(this, dataPivotCache);
            }
            else
            {
                expFetcher = new XlsbPivotCacheDefinitionWriter(dataPivotCache);
            }
            this.PivotCacheFnId = AddEntry(entryHeader, _defaultExtention, this.PivotCacheFnId, expFetcher);

            string pcdEntryName = expFetcher.FileName;
            this.AddOverride(expFetcher.ContentPartName, this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml" : "application/vnd.ms-excel.pivotCacheDefinition");
            dataPivotCache.DefRelIdInWorkbook = this.AddWorkbookRelList(this.RelHelper.PivotCacheDefinition, "pivotCache/" + pcdEntryName).Id;
            dataPivotCache.ImpEntryName = expFetcher.EntryName;
            if (this.DataPivotCaches == null)
            {
                this.DataPivotCaches = new ArrayList();
            }
            this.DataPivotCaches.Add(dataPivotCache);
            if (cache.GetSxDbOption(SXDBOptions.SaveData) && cache.SaveData(_isXml ? FileFormatType.Xlsx : FileFormatType.Xlsb))
            {
                entryHeader = "xl/pivotCache/pivotCacheRecords";
                // Raw record bytes kept on the cache are written unchanged instead of being
                // regenerated.
                if (dataPivotCache._cache._CachedPivotRecordsData != null)
                {
                    expFetcher = new BinaryEntryWriter(dataPivotCache._cache._CachedPivotRecordsData);
                }
                else if (_isXml)
                {
                    expFetcher = new ExpPivotCacheRecords(this, dataPivotCache._cache);
                }
                else
                {
                    expFetcher = new XlsbPivotCacheRecordsWriter(dataPivotCache._cache);
                }
                this.PivotRecordFnId = AddEntry(entryHeader, _defaultExtention, this.PivotRecordFnId, expFetcher);
                this.AddOverride(expFetcher.ContentPartName, _isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml" : "application/vnd.ms-excel.pivotCacheRecords");
                if (pcdRels == null)
                {
                    pcdRels = new RelHashMap();
                }
                DataRelationship dr = pcdRels.Add(this.RelHelper.PivotCacheRecords, expFetcher.FileName);
                dataPivotCache.RecordRelId = dr.Id;
            }
            if (pcdRels != null && pcdRels.Count > 0)
            {
                expFetcher = new RelEntryWriter(pcdRels);
                AddEntry("xl/pivotCache/_rels/" + pcdEntryName + ".rels", expFetcher);
            }
        }

        /// <summary>
        /// Adds a Default unless one with the same extension is already listed.
        /// </summary>
        internal void AddDefault(string extension, string contentType)
        {
            if (IsDefaultExist(extension))
                return;
            DataContentType ct = new DataContentType();
            ct.IsDefault = true;
            ct.Extension = extension;
            ct.ContentType = contentType;
            this.ContentTypeList.Add(ct);
        }

        /// <summary>
        /// Checks Extension on every item, overrides included.
        /// </summary>
        private bool IsDefaultExist(string extension)
        {
            for (int i = 0; i < this.ContentTypeList.Count; i++)
            {
                DataContentType item = this.ContentTypeList[i];
                if (item.Extension == extension)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// No duplicate check: two calls with one part name add two overrides.
        /// </summary>
        internal void AddOverride(string partName, string contentType)
        {
            DataContentType ct = new DataContentType();
            ct.IsDefault = false;
            ct.PartName = partName;
            ct.ContentType = contentType;
            this.ContentTypeList.Add(ct);
        }

        /// <summary>
        /// Maps an image type to a MIME type for the extension's Default. WebP is registered as
        /// image/png and any unlisted type as image/bmp. The first type registered for an extension
        /// wins, since AddDefault ignores later calls.
        /// </summary>
        internal void AddImageInfoToContentTypeList(string suffix, Aspose.Cells.Drawing.ImageType imageFormat)
        {
            string contentType = null;
            switch (imageFormat)
            {
                case ImageType.Jpeg:
                    {
                        contentType = "image/jpeg";
                        break;
                    }
                case ImageType.Png:
                    {
                        contentType = "image/png";
                        break;
                    }
                case ImageType.Emf:
                    {
                        contentType = "image/x-emf";
                        break;
                    }
                case ImageType.Wmf:
                    {
                        contentType = "image/x-wmf";
                        break;
                    }
                case ImageType.Gif:
                    {
                        contentType = "image/gif";
                        break;
                    }
                case ImageType.Tiff:
                    {
                        contentType = "image/tiff";
                        break;
                    }
                case ImageType.WebP:
                    {
                        contentType = "image/png";
                        break;
                    }
                case ImageType.Svg:
                    {
                        contentType = "image/svg+xml";
                        break;
                    }
                default:
                    {
                        contentType = "image/bmp";
                        break;
                    }
            }

            this.AddDefault(suffix, contentType);

        }

        /// <summary>
        /// Always registers the shared strings part, even when there are no strings.
        /// </summary>
        private void InitSharedStrings()
        {
            
            if (this._isXml)
            {
                this.AddWorkbookRelList(this.RelHelper.SharedStrings, "sharedStrings.xml");
                this.AddOverride("/xl/sharedStrings.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml");
                AbstractEntryWriter sstw = new ExpSharedStrings(this, this.expStyles);
                this.AddEntry("xl/sharedStrings.xml", sstw);
            }
            else
            {
                this.AddWorkbookRelList(this.RelHelper.SharedStrings, "sharedStrings.bin");
                this.AddOverride("/xl/sharedStrings.bin", "application/vnd.ms-excel.sharedStrings");
                AbstractEntryWriter sstw = new XlsbSSTWriter(this.Workbook);
                this.AddEntry("xl/sharedStrings.bin", sstw);
            }
        }

        /// <summary>
        /// Stores the raw project bytes as xl/jsaProject.bin with a workbook relationship.
        /// </summary>
        private void InitJsaProject()
        {
            if (this.Workbook.Worksheets.jsaProject == null)
                return;
            BinaryEntryWriter jsaWriter  = new BinaryEntryWriter(this.Workbook.Worksheets.jsaProject);
            AddEntry("xl/jsaProject.bin", jsaWriter);
            this.WorkbookRelMap.Add("http://schemas.onlyoffice.com/jsaProject", "jsaProject.bin");
            AddOverride("/xl/jsaProject.bin", "application/vnd.openxmlformats-officedocument.oleObject");
        }

        /// <summary>
        /// Stores the raw Python data bytes as xl/python.xml with a workbook relationship.
        /// </summary>
        private void InitPythonProject()
        {
            if (this.Workbook.Worksheets._pythonData == null)
                return;
            BinaryEntryWriter wr = new BinaryEntryWriter(this.Workbook.Worksheets._pythonData);
            AddEntry("xl/python.xml", wr);
            this.WorkbookRelMap.Add("http://schemas.microsoft.com/office/2023/09/relationships/Python", "python.xml");
            AddOverride("/xl/python.xml", "application/vnd.ms-excel.python+xml");
        }

        /// <summary>
        /// Writes the sensitivity labels to docMetadata/LabelInfo.xml, linked from the package
        /// relationships.
        /// </summary>
        private void InitLabelInfo()
        {
            if (this.Workbook.Worksheets._sensitivityLabels == null || this.Workbook.Worksheets._sensitivityLabels.Count == 0)
                return;
            SensitivityLabelWriter writer = new SensitivityLabelWriter(this.Workbook.Worksheets._sensitivityLabels);
            AddEntry("docMetadata/LabelInfo.xml", writer);
            this.pkgRels.Add("http://schemas.microsoft.com/office/2020/02/relationships/classificationlabels", "docMetadata/LabelInfo.xml");
            AddOverride("/docMetadata/LabelInfo.xml", "application/vnd.ms-office.classificationlabels+xml");
        }

        /// <summary>
        /// Writes the feature property bag part and, when the bags carry kept relationships, its
        /// relationship part.
        /// </summary>
        private void InitFeaturePropertyBag()
        {
            FeaturePropertyBagCollection bags = this.Workbook.Worksheets._FeaturePropertyBags;
            if (bags == null || bags.Count == 0)
                return;
            ExpFeaturePropertyBag wr = new ExpFeaturePropertyBag(bags);
            AddEntry("xl/featurePropertyBag/featurePropertyBag.xml", wr);
            if (bags.relMap != null && bags.relMap.Count > 0)
            {
                RelHashMap rels = new RelHashMap();
                rels.AddKept(bags.relMap);
                RelEntryWriter relWriter = new RelEntryWriter(rels);
                this.AddEntry("xl/featurePropertyBag/_rels/featurePropertyBag.xml.rels", relWriter);
            }
            this.WorkbookRelMap.Add("http://schemas.microsoft.com/office/2022/11/relationships/FeaturePropertyBag", "featurePropertyBag/featurePropertyBag.xml");
            this.AddOverride("/xl/featurePropertyBag/featurePropertyBag.xml", "application/vnd.ms-excel.featurepropertybag+xml");
        }

        /// <summary>
        /// Exports the VBA project only when one exists, the workbook has macros, IsExpMacro is
        /// true and saving the project returns a stream. Kept relationships and the two optional
        /// signature parts are listed in xl/_rels/vbaProject.bin.rels, which is written only when
        /// it has at least one entry.
        /// </summary>
        private void InitVbaProject()
        {
            VbaProject vbaP = this.Workbook.Worksheets.VBAProject;
            if (vbaP == null)
            {
                return;
            }
            if (!this.Workbook.HasMacro || !this.IsExpMacro)
            {
                return;
            }

            Stream strm = vbaP.Save(null);
            if (strm == null)
            {
                return;
            }

            BinaryEntryWriter writer = new BinaryEntryWriter(strm);
            AddEntry("xl/vbaProject.bin", writer);
            this.WorkbookRelMap.Add("http://schemas.microsoft.com/office/2006/relationships/vbaProject", "vbaProject.bin");
            this.AddOverride("/xl/vbaProject.bin", "application/vnd.ms-office.vbaProject");
            RelHashMap vbaRels = null;
            if (vbaP.Rels != null && vbaP.Rels.Count > 0)
            {
                vbaRels = new RelHashMap();
                vbaRels.AddKept(vbaP.Rels);
            }
            if (vbaP.SignatureData != null)
            {
                BinaryEntryWriter sigWriter = new BinaryEntryWriter(vbaP.SignatureData);
                AddEntry("xl/vbaProjectSignature.bin", sigWriter);
                this.AddOverride("/xl/vbaProjectSignature.bin", "application/vnd.ms-office.vbaProjectSignature");
                if (vbaRels == null)
                {
                    vbaRels = new RelHashMap();
                }
                vbaRels.Add("http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature", "vbaProjectSignature.bin");

            }
            if (vbaP._SignatureAgile != null)
            {
                BinaryEntryWriter sigWriter = new BinaryEntryWriter(vbaP._SignatureAgile);
                AddEntry("xl/vbaProjectSignatureAgile.bin", sigWriter);
                this.AddOverride("/xl/vbaProjectSignatureAgile.bin", "application/vnd.ms-office.vbaProjectSignatureAgile");
                if (vbaRels == null)
                {
                    vbaRels = new RelHashMap();
                }
                vbaRels.Add("http://schemas.microsoft.com/office/2014/relationships/vbaProjectSignatureAgile", "vbaProjectSignatureAgile.bin");

            }
            if (vbaRels != null && vbaRels.Count > 0)
            {
                RelEntryWriter vbaRelWriter = new RelEntryWriter(vbaRels);
                AddEntry("xl/_rels/vbaProject.bin.rels", vbaRelWriter);
            }
        }

        /// <summary>
        /// Unlike AddDefault, this adds without checking for duplicates; when isDefault is false,
        /// the extension parameter holds the part name.
        /// </summary>
        internal DataContentType AddContentType(bool isDefault, string extension, string contentType)
        {
            DataContentType ct = new DataContentType();
            if (isDefault)
                ct.Extension = extension;
            else
                ct.PartName = extension;
            ct.ContentType = contentType;
            ct.IsDefault = isDefault;
            this.ContentTypeList.Add(ct);
            return ct;
        }

        /// <summary>
        /// Reuses the revision part names kept from the loaded file. Adds workbook relationships to
        /// their file names and overrides for the headers, the user names and each log; no writers
        /// are registered here.
        /// </summary>
        private void InitKeptRevision(DataKeepRevision kr)
        {
            this.AddWorkbookRelList(this.RelHelper.RevisionHeaders, "revisions/" + PalPathUtil.GetFileName(kr.RevisionHeaderPartName));
            this.AddWorkbookRelList(this.RelHelper.Usernames, "revisions/" + PalPathUtil.GetFileName(kr.RevisionUserPartName));
            this.AddOverride(kr.RevisionHeaderPartName, this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionHeaders+xml" : "application/vnd.ms-excel.revisionHeaders");
            this.AddOverride(kr.RevisionUserPartName, this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.userNames+xml" : "application/vnd.ms-excel.userNames");

            for (int i = 0; i < kr.RevisionLogs.Count; i++)
            {
                string str = kr.RevisionLogs[i];
                this.AddOverride(str, this._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionLog+xml" : "application/vnd.ms-excel.revisionLog");
            }
        }

        /// <summary>
        /// Handles three cases. With kept revision data in the same format family as the target,
        /// the kept parts are reused through InitKeptRevision and nothing else is done. If the
        /// family changed, the logs are rebuilt from RevisionLogs; with no kept data, they come
        /// from m_RevisionLogs. Rebuilt logs are numbered from 1: two logs give revisionLog1 and
        /// revisionLog2 with ids rId1 and rId2.
        /// </summary>
        private void InitRevision()
        {
            RevisionLogCollection rlc = null;
            if (this.Workbook.OpenXMLKeepData != null && this.Workbook.OpenXMLKeepData.Revision != null)
            {
                DataKeepRevision kr = this.Workbook.OpenXMLKeepData.Revision;
                if (this._isXml != kr.IsXml)
                {
                    rlc = this.Workbook.Worksheets.RevisionLogs;
                }
                else
                {
                    if (kr.RevisionLogs == null)
                    {
                        return;
                    }
                    this.InitKeptRevision(this.Workbook.OpenXMLKeepData.Revision);
                }
            }
            else
            {
                rlc = this.Workbook.Worksheets.m_RevisionLogs;
            }

            if (rlc == null || rlc.Count == 0)
            {
                return;
            }

            AbstractEntryWriter writer = null;
            
            if (this._isXml)
            {
                this.AddWorkbookRelList(this.RelHelper.RevisionHeaders, "revisions/revisionHeaders.xml");
                this.AddWorkbookRelList(this.RelHelper.Usernames, "revisions/userNames.xml");
                this.AddOverride("/xl/revisions/revisionHeaders.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionHeaders+xml");
                writer = new ExpRevisionHeader(this, rlc);
                this.AddEntry("xl/revisions/revisionHeaders.xml", writer);

                if (rlc.m_Users != null)
                {
                    this.AddOverride("/xl/revisions/userNames.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.userNames+xml");
                    writer = new ExpRevisionUser(this, rlc.m_Users);
                    this.AddEntry("xl/revisions/userNames.xml", writer);
                }
            }
            else
            {
                // The binary writers need parsed formulas, which are parsed once.
                if (!rlc.FormulaParsed)
                {
                    rlc.ParseFormulas(new FormulaParseRelInfo(this.Workbook, CellsSs.CellsProcessType.None, false));
                }
                this.AddWorkbookRelList(this.RelHelper.RevisionHeaders, "revisions/revisionHeaders.bin");
                this.AddWorkbookRelList(this.RelHelper.Usernames, "revisions/userNames.bin");
                this.AddOverride("/xl/revisions/revisionHeaders.bin", "application/vnd.ms-excel.revisionHeaders");
                writer = new XlsbRevisionHeaderWriter(rlc);
                this.AddEntry("xl/revisions/revisionHeaders.bin", writer);

                if (rlc.m_Users != null)
                {
                    this.AddOverride("/xl/revisions/userNames.bin", "application/vnd.ms-excel.userNames");
                    writer = new XlsbRevisionUserWriter(rlc);
                    this.AddEntry("xl/revisions/userNames.bin", writer);
                }
            }

            RelHashMap relHashMap = new RelHashMap();
            for (int i = 0; i < rlc.Count; i++)
            {
                RevisionLog rl = rlc[i];
                string idx = OpenXMLUtil.CvtToString(i + 1);
                string entryPath = "revisionLog" + idx;
                if (this._isXml)
                {
                    this.AddOverride("/xl/revisions/" + entryPath + this._defaultExtention, "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionLog+xml");
                    writer = new ExpRevisions(this, this.expStyles, rl);
                }
                else
                {
                    this.AddOverride("/xl/revisions/" + entryPath + this._defaultExtention, "application/vnd.ms-excel.revisionLog");
                    writer = new XlsbRevisionWriter(this, rlc, rl);
                }
                this.AddEntry("xl/revisions/" + entryPath + this._defaultExtention, writer);

                // The id is assigned here and added with AddKept, so the relationship matches the
                // RId stored on the log header.
                string rId = "rId" + idx;
                rl._Header.RId = rId;
                DataRelationship dr = new DataRelationship(rId, this.RelHelper.RevisionLog, entryPath + this._defaultExtention, null);
                relHashMap.AddKept(dr);
            }
            if (relHashMap.Count != 0)
            {
                string path = this._isXml ? "xl/revisions/_rels/revisionHeaders.xml.rels" : "xl/revisions/_rels/revisionHeaders.bin.rels";
                writer = new RelEntryWriter(relHashMap);
                this.AddEntry(path, writer);
            }
        }
        /// <summary>
        /// Registers the content type for an embedded OLE file. The extension is the text after the
        /// last dot of the file name: "bin" for "oleObject1.bin", or the whole name if there is no
        /// dot. A known extension gets a Default. Otherwise an embedded, not linked, object gets an
        /// override for its part under xl/embeddings.
        /// </summary>
        internal void AddOleContentType(DataExpOleObject oleInfo)
        {
            string extension = null;
            string ct = null;
            string embededFileName = oleInfo.EmbededFileName;
            if (!string.IsNullOrEmpty(embededFileName))
            {
                int lastDotIndex = embededFileName.LastIndexOf('.');
                extension = embededFileName.Substring(lastDotIndex + 1);
                ct = FileFormatUtil.ToContentType('.' + extension, 0);
            }
            if (ct != null)
            {
                if (!IsDefaultExist(extension))
                {
                   this.AddDefault(extension, ct);
                } 
            }
            else if (!oleInfo.OleObj.IsLink)
            {
                AddOverride("/xl/embeddings/" + oleInfo.EmbededFileName, "application/vnd.openxmlformats-officedocument.oleObject");
            }
        }

        /// <summary>
        /// Adds workbook relationships and property overrides for custom XML items, numbered itemN.
        /// Custom XML parts take 1 to n; without parts, a data mashup takes item1. Content type
        /// properties then take the next three numbers: items 3, 4 and 5 after two parts, 2, 3 and
        /// 4 after a mashup only, and 1, 2 and 3 with neither.
        /// </summary>
        private void AddCustomXmlItemRelInfo()
        {
            WorksheetCollection sheets = this.Workbook.Worksheets;
            if (this.Workbook.m_CustomXmlParts == null && this.Workbook.m_ContentTypeProperties == null
                && sheets.CompoundFile != null && sheets.CompoundFile.Root.ContainsKey("MsoDataStore"))
            {
                ContentTypePropertyCollection props = this.Workbook.ContentTypeProperties;
            }
            int idx = 1;

            CustomXmlPartCollection parts = this.Workbook.m_CustomXmlParts;
            if (parts != null && parts.Count > 0)
            {
                idx = 1;
                for (; idx <= parts.Count; idx++)
                {
                    CustomXmlPart part = parts[idx - 1];
                    string strId = OpenXMLUtil.CvtToString(idx);
                    // A part without data gets no relationship but still uses up its number.
                    if (part.m_Data != null)
                    {
                        this.AddWorkbookRelList(this.RelHelper.CustomXml, "../customXml/item" + strId + ".xml");
                    }
                    if (part.m_SchemaData != null)
                    {
                        this.AddOverride("/customXml/itemProps" + strId + ".xml", "application/vnd.openxmlformats-officedocument.customXmlProperties+xml");
                    }
                }
            }
            else if(ExpCustomXml.CheckDataMashup(this.Workbook._DataMashup))
            {
                string strId = OpenXMLUtil.CvtToString(idx);
                this.AddWorkbookRelList(this.RelHelper.CustomXml, "../customXml/item" + strId + ".xml");
                this.AddOverride("/customXml/itemProps" + strId + ".xml", "application/vnd.openxmlformats-officedocument.customXmlProperties+xml");
                //Will be used in the following.
                idx++;
            }

            if (this.Workbook.m_ContentTypeProperties != null && this.Workbook.m_ContentTypeProperties.Count > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    string strId = OpenXMLUtil.CvtToString(idx + i);
                    this.AddWorkbookRelList(this.RelHelper.CustomXml, "../customXml/item" + strId + ".xml");
                    this.AddOverride("/customXml/itemProps" + strId + ".xml", "application/vnd.openxmlformats-officedocument.customXmlProperties+xml");
                }
            }
        }

        /// <summary>
        /// core.xml and app.xml are always written; custom.xml only when custom properties exist.
        /// </summary>
        private void InitDocumentProperties()
        {
            this.pkgRels.Add(this.RelHelper.CoreProps, "docProps/core.xml", null);
            this.pkgRels.Add(this.RelHelper.AppProps, "docProps/app.xml", null);
            this.AddOverride("/docProps/app.xml", "application/vnd.openxmlformats-officedocument.extended-properties+xml");
            ExpDocPropsApp propsApp = new ExpDocPropsApp(this);
            this.AddEntry("docProps/app.xml", propsApp);


            this.AddOverride("/docProps/core.xml", "application/vnd.openxmlformats-package.core-properties+xml");
            ExpDocPropsCore propsCore = new ExpDocPropsCore(this);
            this.AddEntry("docProps/core.xml", propsCore);

            if (this.HasCustomProperties())
            {
                this.pkgRels.Add(this.RelHelper.CustProps, "docProps/custom.xml", null);
                this.AddOverride("/docProps/custom.xml", "application/vnd.openxmlformats-officedocument.custom-properties+xml");
                ExpDocPropsCustom propsCustom = new ExpDocPropsCustom(this);
                this.AddEntry("docProps/custom.xml", propsCustom);
            }
        }

        /// <summary>
        /// Returns the content type of the kept "bin" Default, matched without regard to case, or
        /// null.
        /// </summary>
        private string CheckBin()
        {
            if (this.Workbook.OpenXMLKeepData == null)
            {
                return null;
            } 
            ArrayList ct = this.Workbook.OpenXMLKeepData.KeepContentTypeList;
            for (int i = 0; i < ct.Count; i++)
            {
                DataContentType type = (DataContentType)ct[i];
                if (type.Extension != null && PalString.EqualsIgnoreCase(type.Extension.ToLower(), "bin"))
                {
                    return type.ContentType;
                }
            }
            return null;

        }
        /// <summary>
        /// Appends content types kept from the loaded package. A kept Default whose extension is
        /// already registered is skipped. Core properties are dropped for binary saves, and
        /// revision types are dropped unless ExpRevision is set. Kept overrides are added even if a
        /// step above already registered the same part.
        /// </summary>
        private void AddKeepContentTypes()
        {
            if (this.Workbook.OpenXMLKeepData == null)
            {
                return;
            }
            ArrayList ct = this.Workbook.OpenXMLKeepData.KeepContentTypeList;
            for (int i = 0; i < ct.Count; i++)
            {
                DataContentType type = (DataContentType)ct[i];
                if (type.IsDefault)
                {
                    if (IsDefaultExist(type.Extension))
                        continue;
                }
                switch (type.ContentType)
                {
                    case "application/vnd.openxmlformats-package.core-properties+xml":
                        if (!this._isXml)
                        {
                            continue;
                        }
                        break;
                    case "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionLog+xml":
                    case "application/vnd.openxmlformats-officedocument.spreadsheetml.userNames+xml":
                    case "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionHeaders+xml":
                        if (!this.Workbook.Settings.ExpRevision)
                        {
                            continue;
                        }
                        break;
                    default:
                        break;
                }
                this.ContentTypeList.Add(type);
            }
        }

        /// <summary>
        /// Stores each pool image as a media part and fills the header/footer or drawing map with
        /// one-based pool index to file name. The map field is assigned even when the pool is
        /// empty. An image with no data, or whose export throws, is skipped and leaves a gap in the
        /// keys.
        /// </summary>
        private void InitImage(bool isHF)
        {
            Hashtable map = new Hashtable();
            DggContainer dgg = null;
            if (isHF)
            {
                dgg = this.Workbook.Worksheets._hfPictureDggContainer;
                this.HFImageFileNameMap = map;
            }
            else
            {
                dgg = this.Workbook.Worksheets.GetInternalDggContainer();
                this.ImageFileNameMap = map;
            }
            if (dgg == null || dgg.m_ImagePool == null || dgg.m_ImagePool.Count == 0)
            {
                return;
            }
            ImagePool imagePool = dgg.m_ImagePool;
            int imageCount = imagePool.Count;
            for (int l = 0; l < imageCount; l++)
            {
                AbstractRefImage ri = imagePool[l];
                try
                {
                    byte[] imageData = ri.ImageData;
                    if (imageData == null)
                    {
                        continue;
                    }
                    AbstractEntryWriter media = this.AddMediaEntry(imageData, ri.ImageType);

                    map.Add(l + 1, PalPathUtil.GetFileName(media.EntryName));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Finds the export data built for a cache by reference; returns null if there is none.
        /// </summary>
        internal DataPivotCache GetDataPivotCache(PivotCache cache)
        {
            if (this.DataPivotCaches != null && this.DataPivotCaches.Count > 0)
            {
                foreach (DataPivotCache dpc in this.DataPivotCaches)
                {
                    if (dpc._cache == cache)
                    {
                        return dpc;
                    }
                }
            }
            return null;
        }

        internal bool HasCustomProperties()
        {
            // Reads the custom property count on each call.
            return this.Workbook.Worksheets.CustomDocumentProperties.Count > 0;
        }

        /// <summary>
        /// Requires InitWorkbook to have created WorkbookRelMap.
        /// </summary>
        internal DataRelationship AddWorkbookRelList(string type, string target)
        {
            return this.WorkbookRelMap.Add(type, target);
        }


        /// <summary>
        /// Check if the workbook will be converted during export.
        /// </summary>
        internal bool IsConverted
        {
            // True when saving to XML a workbook whose old format was Xlsb, or saving to binary
            // one whose old format was anything else.
            get
            {
                if (this._isXml && this._saveOptions._OldFormat == FileFormatType.Xlsb)
                {
                    return true;
                }
                else if (!this._isXml && this._saveOptions._OldFormat != FileFormatType.Xlsb)
                {
                    return true;
                }
                return false;
            }
        }



        /// <summary>
        /// Next id tried for query table parts.
        /// </summary>
        int QueryTableId = 1;
        /// <summary>
        /// Registers a numbered query table part and adds a relationship to it in the caller's map.
        /// The target is relative to the sheet folder, e.g. ../queryTables/queryTable1.xml.
        /// </summary>
        internal void InitQueryTable(QueryTable queryTable, RelHashMap relHashMap)
        {
            AbstractEntryWriter writer = null;
            if (_isXml)
            {
                writer = new ExpQueryTable(this, queryTable);
            }
            else
            {
                writer = new XlsbQueryTableWriter(queryTable);
            }

            string typeName = _isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.queryTable+xml" : "application/vnd.ms-excel.queryTable";
            this.QueryTableId = this.AddEntry("xl/queryTables/queryTable", _defaultExtention, this.QueryTableId, writer);
            this.AddOverride(writer.ContentPartName, typeName);

            relHashMap.Add(this.RelHelper.QueryTable, "../queryTables/" + writer.FileName);
        }

        int _startImageFnIdx = 1;

        /// <summary>
        /// Stores image bytes as the next free numbered media part and registers a Default for its
        /// extension, dropping the helper's leading dot. The first PNG becomes xl/media/image1.png,
        /// with Default png mapped to image/png.
        /// </summary>
        internal AbstractEntryWriter AddMediaEntry(byte[] data, ImageType f)
        {
            string header = GetEntryHeader(f);
            BinaryEntryWriter writer = new BinaryEntryWriter(data);
            string extension = Aspose.Cells.Drawing.ImageHelper.ImageFormatToExtension(f);
            this._startImageFnIdx = AddEntry(header, extension, this._startImageFnIdx, writer);
            AddImageInfoToContentTypeList(extension.Substring(1), f);
            return writer;
        }

        /// <summary>
        /// Registers a writer under an exact part name; Hashtable.Add throws if the lowercased name
        /// is already taken, including by a kept entry.
        /// </summary>
        internal void AddEntry(string partName, AbstractEntryWriter writer)
        {
            EntryMap.Add(partName.ToLower(), EntryWriterList.Count);
            EntryWriterList.Add(writer);
            writer.EntryName = partName;
        }

        /// <summary>
        /// Chooses the first free name built from header, id and ender, and returns the id used so
        /// the caller can store it. With image1 and image2 taken and id 1, the writer gets image3
        /// and 3 is returned.
        /// </summary>
        internal int AddEntry(string header, string ender, int id, AbstractEntryWriter writer)
        {
            string partName = GetEntryName(header, ender, id);
            EntryMap.Add(partName.ToLower(), EntryWriterList.Count);
            EntryWriterList.Add(writer);
            writer.EntryName = partName;
            return id;
        }

        /// <summary>
        /// Uses partName when it is non-empty and not yet in EntryMap; otherwise falls back to a
        /// generated numbered name. On the direct path, the given id is returned unchanged.
        /// </summary>
        internal int AddEntry(string partName, AbstractEntryWriter writer, string header, string ender, int id)
        {
            string lowerName = partName == null ? null : partName.ToLower();
            if (partName == null || partName == "" || EntryMap[lowerName] != null)
            {
                return AddEntry(header, ender, id, writer);
            }
            object idx = EntryMap[lowerName];
            if (idx == null)
            {
                EntryMap.Add(lowerName, EntryWriterList.Count);
                EntryWriterList.Add(writer);
            }
            else
            {
                EntryWriterList[(int)idx] = writer;
            }
            writer.EntryName = partName;
            return id;
        }

        /// <summary>
        /// Chooses the media folder: drs/media for Excel97To2003 saves and xl/media otherwise, with
        /// model3d names for glTF data.
        /// </summary>
        internal string GetEntryHeader(ImageType f)
        {
            string header = (_saveOptions.SaveFormat == SaveFormat.Excel97To2003) ? "drs/media/image" : "xl/media/image";
            if (f == ImageType.Gltf)
            {
                header = (_saveOptions.SaveFormat == SaveFormat.Excel97To2003) ? "drs/media/model3d" : "xl/media/model3d";
            }
            return header;
        }

        /// <summary>
        /// Tries ids upward until the lowercased name is not in EntryMap. Header "xl/media/image",
        /// id 1 and ender ".png" give image2.png when image1.png is taken.
        /// </summary>
        internal string GetEntryName(string header, string ender, int id)
        {
            string name = null;
            while (true)
            {
                name = header + PalFormatter.IntToStr(id) + ender;
                string lowerName = name.ToLower();
                if (EntryMap[lowerName] == null)
                {
                    break;
                }
                id++;
            }
            return name;
        }

        /// <summary>
        /// Compares without regard to case; also true for kept names reserved by AddKeepEntries.
        /// </summary>
        internal bool ContainsEntry(string partName)
        {
            return EntryMap[partName.ToLower()] != null;
        }
    }
}
