/*
 * Loads a packaged spreadsheet document into a Workbook by reading its protobuf-encoded archives
 * through one shared Numbers13Data object. That object holds the workbook, the zip file, the load
 * options, the current component and the lookup tables that every reader uses. Read works in a
 * fixed order: package metadata, the calculation engine and its formula dependencies, then the
 * document archive. Only when the document archive loads does it go on to annotation authors,
 * custom formats, sheets and shapes. Sheets are built in two passes: the first creates every
 * worksheet and maps each drawable to its sheet, and the second reads headers, footers, tables,
 * images, charts and text boxes. Most missing parts raise a warning through the workbook's
 * WarningCallback and are skipped, but a calculation engine component without its engine archive
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells.Protobufs;
using Aspose.Cells.Numbers;
using Aspose.Cells.Drawing;
using Aspose.Cells.Zip;

namespace Aspose.Cells.Numbers13
{
    class ImpNumbers13
    {
        /// <summary>
        /// Target workbook; worksheets are appended to its Worksheets collection and inserted into
        /// it as the archives are read.
        /// </summary>
        [Internal.Porting.CXXRawPointerMember]
        private Workbook workbook;
        /// <summary>
        /// State shared by every archive reader for this load; Read disposes it in its finally
        /// block, whether reading succeeds or throws.
        /// </summary>
        private Numbers13Data numbersData;
        /// <summary>
        /// Sheet archives in document order, filled by ReadTnSheetArchives and walked again by
        /// ReadTSWPShapeInfoArchives; it stays null until ReadTnSheetArchives runs.
        /// </summary>
        private List<TnSheetArchive> sheetArchives;
        /// <summary>
        /// Only builds the shared data; nothing is read from the zip until Read is called.
        /// </summary>
        internal ImpNumbers13(Workbook workbook, ZipFile zipFile, LoadOptions loadOptions)
        {
            this.workbook = workbook;
            this.numbersData = new Numbers13Data(workbook, zipFile, loadOptions);
        }
        internal void Read()
        {
            try
            {
                ReadTspPackageMetadata();
                ReadTSCECalculationEngineArchive();
                TspComponentInfo componentInfo = ReadTnDocumentArchive();
                // A null componentInfo means the document archive did not load, so no sheets,
                // formats or shapes are read.
                if (componentInfo != null)
                {
                    if (numbersData.TNDocumentArchive.annotation_author_storage != null)
                    {
                        TSKAnnotationAuthorStorageArchive anArchive = new TSKAnnotationAuthorStorageArchive(numbersData);
                        anArchive.Read(componentInfo, numbersData.TNDocumentArchive.annotation_author_storage);
                    }
                    
                    ReadTSKCustomFormatListArchive(componentInfo);
                    // Sheets must be read before shapes, because ReadTSWPShapeInfoArchives walks
                    // the sheetArchives list that this call builds.
                    ReadTnSheetArchives(componentInfo);
                    ReadTSWPShapeInfoArchives(componentInfo);

                }
            }
            finally
            {
                numbersData.Dispose();
            }
        }

        private void ReadTSKCustomFormatListArchive(TspComponentInfo componentInfo)
        {
            // Documents without a custom format list skip this step.
            if (numbersData.TNDocumentArchive.custom_format_list==null)
            {                
                return;
            }
            TSKCustomFormatListArchive customFormatListArchive = new TSKCustomFormatListArchive(numbersData);
            customFormatListArchive.Read(numbersData.TNDocumentArchive.custom_format_list, componentInfo);

        }
        private void ReadTspPackageMetadata()
        {

            // A missing metadata message only warns, and Read goes on to the calculation engine.
            var impProto = numbersData.CreateProtobuf(NumbersMessageType.TSPPackageMetadata, true);
            if (impProto == null)
            {
                WarningInfo warninginfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
                numbersData._workbook.Settings.WarningCallback.Warning(warninginfo);
                return;
            }
            TspPackageMetadata.Read(impProto, numbersData);
        }

        private void ReadTSCECalculationEngineArchive()
        {
            var componentInfo = numbersData.GetComponentInfo("CalculationEngine");
            // Without this component no engine archive is set on numbersData, but loading
            // continues.
            if (componentInfo == null)
            {
                WarningInfo warninginfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
                numbersData._workbook.Settings.WarningCallback.Warning(warninginfo);
                return;
            }
            // InitIwa is called for the component before any of its messages are requested;
            // ReadTnDocumentArchive keeps the same order.
            numbersData.InitIwa(componentInfo);
            var impProto = numbersData.CreateProtobuf(componentInfo.identifier, NumbersMessageType.TSCECalculationEngineArchive, componentInfo, true);
            // Unlike the other missing parts, a component that exists without its engine archive
            // stops the load; the exception still passes through Read's finally block.
            if (impProto == null)
            {
                throw new CellsException(ExceptionType.IO, "Corrupted file.");
            }
            TSCECalculationEngineArchive calculationEngineArchive = new TSCECalculationEngineArchive(numbersData);
            calculationEngineArchive.Read(impProto);
            // Stored on the shared data before the document archive and any sheet is read.
            numbersData._calEngineArchive = calculationEngineArchive;
            var dependencies = calculationEngineArchive.dependency_tracker.formula_owner_dependencies_list;
            foreach (TSPReference reference in dependencies)
            {
                impProto = numbersData.CreateProtobuf(reference.identifier, NumbersMessageType.TSCEFormulaOwnerDependenciesArchive, componentInfo, false);
                if (impProto == null)
                {
                    WarningInfo warninginfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
                    numbersData._workbook.Settings.WarningCallback.Warning(warninginfo);
                    continue;
                }
                var formulaOwnerArchive = TSCEFormulaOwnerDependenciesArchive.Read(numbersData, impProto);
                // Owners with no range dependencies, or with an empty back-dependency list, are
                // dropped, so calcuEng_formula_owe_depen_list holds only owners that have ranges
                // to track.
                if (formulaOwnerArchive.range_dependencies == null || formulaOwnerArchive.range_dependencies.range_back_dependency_list.Count == 0)
                {
                    continue;
                }
                calculationEngineArchive.calcuEng_formula_owe_depen_list.Add(formulaOwnerArchive);
            }
        }

        private TspComponentInfo ReadTnDocumentArchive()
        {
            TspComponentInfo componentInfo = numbersData.GetComponentInfo("Document");
            if (componentInfo == null)
            {
                WarningInfo warninginfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
                numbersData._workbook.Settings.WarningCallback.Warning(warninginfo);
                return null;
            }
            numbersData.InitIwa(componentInfo);
            ImpProtobuf impProtobuf = numbersData.CreateProtobuf(componentInfo.identifier, NumbersMessageType.KNDocumentArchive, componentInfo, true);
            if (impProtobuf == null)
            {
                WarningInfo warninginfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
                numbersData._workbook.Settings.WarningCallback.Warning(warninginfo);
                return null;
            }
            // Later steps take the sheets, the annotation author storage and the custom format
            // list from this archive.
            this.numbersData.TNDocumentArchive = TNDocumentArchive.Read(impProtobuf);
            return componentInfo;
        }

        private void ReadTnSheetArchives(TspComponentInfo componentInfo)
        {
            sheetArchives = new List<TnSheetArchive>();
            // First pass: one new worksheet per sheet reference, appended in document order.
            foreach (TSPReference sheetReference in numbersData.TNDocumentArchive.sheets)
            {
                ImpProtobuf impProtobuf = numbersData.CreateProtobuf(sheetReference.identifier, NumbersMessageType.KNShowArchive, componentInfo, true);
                if (impProtobuf == null)
                {
                    WarningInfo warninginfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
                    numbersData._workbook.Settings.WarningCallback.Warning(warninginfo);
                    continue;
                }
                // Taken right after the CreateProtobuf call that found the sheet message, and kept
                // with the sheet archive for the second pass.
                TspComponentInfo sheetComponentinfo = numbersData._curComponentInfo;
                int index = workbook.Worksheets.Add();

                Worksheet sheet = workbook.Worksheets[index];
                var sheetArchive = new TnSheetArchive(sheet, sheetComponentinfo);
                sheetArchive.Read(impProtobuf);
                sheetArchives.Add(sheetArchive);

                // Registers the new sheet as an extern sheet and points each of its drawables at
                // that index, so readers can find a drawable's sheet by identifier; the ushort
                // casts require index values from 0 to 65535.
                int externsheetIndex = workbook.Worksheets.ExternSheets.AddWorksheet((ushort)workbook.Worksheets.InternalSupbook, (ushort)index, (ushort)index);
                foreach (TSPReference drawableRef in sheetArchive.drawable_infos)
                {
                    numbersData.DrawableInfoToSheet.Add(drawableRef.identifier, externsheetIndex);
                }
            }
            // The second pass starts only after every sheet exists and every drawable is mapped,
            // so headers, tables and charts are read with the full sheet list in place.
            foreach (TnSheetArchive sheetArchive in sheetArchives)
            {
                this.ReadHeaderFooter(sheetArchive, sheetArchive.sheet, sheetArchive.curComponentInfo as TspComponentInfo);
                ReadDrawableInfos(sheetArchive, sheetArchive.curComponentInfo);
            }
        }

        private void ReadTSWPShapeInfoArchives(TspComponentInfo componentInfo)
        {
            foreach (TnSheetArchive sheetArchive in sheetArchives)
            {
                foreach (TSPReference drawableRef in sheetArchive.drawable_infos)
                {
                    numbersData.CreateProtobuf(drawableRef.identifier, NumbersMessageType.TSWPShapeInfoArchive, componentInfo, false);
                }
            }
        }

        private void ReadDrawableInfos(TnSheetArchive tnSheetArchive, TspComponentInfo componentInfo)
        {
            // Row where the next table starts; it stays 0 unless the mode is OverrideOtherTables
            // or TileTables.
            int sheetStartR = 0;
            // Only the first table read for this sheet is passed true.
            bool needAddBlankRow = true;
            List<TSTTableInfoArchive> tableInfoArchives = new List<TSTTableInfoArchive>();

            // Read before any insertion below, so new sheets are placed relative to the source
            // sheet's current position.
            int sheetIndex = tnSheetArchive.sheet.Index;
            int tableIdx = -1;
            // This pass keeps only the drawables that load as tables; tableIdx counts them from 0
            // in drawable order.
            foreach (TSPReference drawableRef in tnSheetArchive.drawable_infos)
            {
                ImpProtobuf impProtobuf = numbersData.CreateProtobuf(drawableRef.identifier, NumbersMessageType.TSTTableInfoArchive, componentInfo, true);
                if (impProtobuf != null)
                {
                    tableIdx++;
                    TspComponentInfo tableComponentInfo = numbersData._curComponentInfo;
                    TSTTableInfoArchive tableArchive = TSTTableInfoArchive.Read(impProtobuf);
                    tableArchive.curComponentInfo = tableComponentInfo;
                    tableInfoArchives.Add(tableArchive);
                    // In OneTablePerSheet mode the first table stays on the source sheet, and
                    // table k gets a new sheet inserted at sheetIndex + k. For a sheet at index 2
                    // with three tables, they land on sheets 2, 3 and 4, and each moved drawable's
                    // map entry is switched to the new sheet's extern index.
                    if (tableIdx != 0 && numbersData._loadOptions._loadTablesType == Numbers.LoadNumbersTableType.OneTablePerSheet)
                    {
                        int add_sheet_index = sheetIndex + tableIdx;
                        var newSheet = workbook.Worksheets.Insert(add_sheet_index, SheetType.Worksheet);
                        tableArchive.sheet = newSheet;

                        int externsheetIndex = workbook.Worksheets.ExternSheets.AddWorksheet((ushort)workbook.Worksheets.InternalSupbook, (ushort)add_sheet_index, (ushort)add_sheet_index);
                        numbersData.DrawableInfoToSheet[drawableRef.identifier] = externsheetIndex;
                    }

                }
            }
            // Tiling shifts overlapping tables down before the sort, so the sort sees the shifted
            // positions.
            if (numbersData._loadOptions._loadTablesType == Numbers.LoadNumbersTableType.TileTables)
            {
                TileTableInfoArchives(tableInfoArchives);
            }
            // From here on, tables are handled from top to bottom by Y position.
            InitTableInfoArchives(tableInfoArchives);
            // After the loop this holds the model of the last table read, which the chart branch
            // below uses.
            TSTTableModelArchive tableModelArchive = null;
            foreach (TSTTableInfoArchive tableInfoArchive in tableInfoArchives)
            {
                // Tables that did not get their own sheet go on the source sheet.
                Worksheet archiveSheet = tableInfoArchive.sheet != null ? tableInfoArchive.sheet : tnSheetArchive.sheet;
                tableModelArchive = new TSTTableModelArchive(numbersData, archiveSheet);
                numbersData.tableModelArchiveList.Add(tableModelArchive);
                // In OverrideOtherTables mode each table starts at the row found from its own Y
                // position, converted from points to pixels and then to a row index.
                if (numbersData._loadOptions._loadTablesType == Numbers.LoadNumbersTableType.OverrideOtherTables)
                {
                    int[] clientRow = ClientAnchorHelper.GetClientRow(archiveSheet, 0, 0, UnitHelper.PtToPx(tableInfoArchive.drawableArchive.Point.Y, UnitHelper.DPI), false);

                    sheetStartR = clientRow[0];
                }
                // Read returns the row where the table ended; in TileTables mode the next table
                // starts at that row.
                int endR = tableModelArchive.Read(tableInfoArchive, tableInfoArchive.curComponentInfo, sheetStartR, needAddBlankRow, tableInfoArchives.Count, tnSheetArchive.drawable_infos.Count);
                if (numbersData._loadOptions._loadTablesType == Numbers.LoadNumbersTableType.TileTables)
                {
                    sheetStartR = endR;
                }
                needAddBlankRow = false;
            }
                // Each drawable is tried as an image, then a chart, then a shape, and the first
                // type that loads is used. Charts receive the table model read last, so on a sheet
                // with no table they are not imported.
                foreach (TSPReference drawableRef in tnSheetArchive.drawable_infos)
                {
                    ImpProtobuf impProtobuf = null;
                    impProtobuf = numbersData.CreateProtobuf(drawableRef.identifier, NumbersMessageType.TSDImageArchive, componentInfo, true);
                    if (impProtobuf != null)
                    {
                        TSDImageArchive shapeArchive = new TSDImageArchive(numbersData, tnSheetArchive.sheet);
                        shapeArchive.ReadImageArchive(impProtobuf);
                        continue;
                    }
                    impProtobuf = numbersData.CreateProtobuf(drawableRef.identifier, NumbersMessageType.TSCHChartDrawableArchive, componentInfo, true);
                    if (impProtobuf != null && tableModelArchive != null)
                    {
                        TSCHChartDrawableArchive tschChartDrawableArchive = new TSCHChartDrawableArchive(numbersData, tableModelArchive, tnSheetArchive.sheet);
                        tschChartDrawableArchive.Read(impProtobuf);

                        continue;
                    }
                    impProtobuf = numbersData.CreateProtobuf(drawableRef.identifier, NumbersMessageType.TSWPShapeInfoArchive, componentInfo, false);
                    if (impProtobuf != null)
                    {
                        TSWPShapeInfoArchive shapeArchive = new TSWPShapeInfoArchive(numbersData, tnSheetArchive.sheet);
                        shapeArchive.Read(impProtobuf);
                        TSDGeometryArchive geometryArchive = shapeArchive._super._super.geometry;
                        // A shape without owned storage, or whose storage fails to load, creates
                        // no text box.
                        if (shapeArchive.owned_storage != null)
                        {
                            TSWPStorageArchive storageArchive = TSWPStorageArchive.ReadTSWPStorageArchive(numbersData, componentInfo, shapeArchive.owned_storage.identifier);
                            if (storageArchive != null)
                            {
                                // The text box is created with zero placement and then positioned
                                // by SetLocation; positions and sizes are read in points and
                                // converted to pixels at CellsHelper.DPI.
                                var textBox = shapeArchive._sheet.InitShapes().AddTextBox(0, 0, 0, 0, 0, 0);
                                // When a bezier path source exists, its natural size gives the
                                // width and height; otherwise the geometry size is used. The
                                // position comes from the geometry in both cases.
                                if (shapeArchive._super.pathsource.bezier_path_source!=null)
                                {
                                    textBox.SetLocation(PlacementType.FreeFloating, false, UnitHelper.PtToPx(geometryArchive.position.X, CellsHelper.DPI), UnitHelper.PtToPx(geometryArchive.position.Y, CellsHelper.DPI), UnitHelper.PtToPx(shapeArchive._super.pathsource.bezier_path_source.naturalSize.Width, CellsHelper.DPI), UnitHelper.PtToPx(shapeArchive._super.pathsource.bezier_path_source.naturalSize.Height, CellsHelper.DPI));
                                }
                                else
                                {
                                    textBox.SetLocation(PlacementType.FreeFloating, false, UnitHelper.PtToPx(geometryArchive.position.X, CellsHelper.DPI), UnitHelper.PtToPx(geometryArchive.position.Y, CellsHelper.DPI), UnitHelper.PtToPx(geometryArchive.size.Width, CellsHelper.DPI), UnitHelper.PtToPx(geometryArchive.size.Height, CellsHelper.DPI));
                                }
                                textBox.Text = storageArchive.text;
                                impProtobuf = numbersData.CreateProtobuf(shapeArchive._super.style.identifier, NumbersMessageType.TSWPShapeStyleArchive, componentInfo, false);
                                if (impProtobuf != null)
                                {
                                    TSWPShapeStyleArchive shapeStyleArchive = new TSWPShapeStyleArchive(numbersData);
                                    shapeStyleArchive.Read(impProtobuf);
                                    if (shapeStyleArchive._super.shape_properties!=null)
                                    {
                                        // The outline is hidden when the style has no stroke or
                                        // the stroke Type is 2; otherwise it stays as AddTextBox
                                        // created it.
                                        if (shapeStyleArchive._super.shape_properties.stroke == null||shapeStyleArchive._super.shape_properties.stroke.Type==2)
                                            textBox.IsOutlineVisible = false;
                                    }

                                    // Vertical text in the shape style becomes top-to-bottom text
                                    // orientation.
                                    if (shapeStyleArchive.shape_properties.vertical_text_40)
                                    {
                                        textBox.TextOrientationType = TextOrientationType.TopToBottom;
                                    }
                                }                               
                                
                            }

                        }
                        continue;
                    }
                }
                // When autofit is on and cell A1 is merged, row 0 is autofit line by line across
                // its merged cells.
                if (tnSheetArchive.is_autofit_on&&tnSheetArchive.sheet.Cells[0,0].IsMerged)
                {
                    AutoFitterOptions options = new AutoFitterOptions();
                    options.AutoFitMergedCellsType = AutoFitMergedCellsType.EachLine;
                    tnSheetArchive.sheet.AutoFitRows(0, 0, options);
                }
                
        }

        /// <summary>
        /// Each table's vertical span runs from its Y to its Y plus its height (height 0 when no
        /// size is set), and any later table in list order whose top falls inside that span, ends
        /// included, moves to the span's bottom. Example: table A at Y 10 with height 50 spans 10
        /// to 60, so table B at Y 30 moves to 60. B's span is then taken from the moved Y, so with
        /// height 20 it runs 60 to 80, and a table C at Y 70 moves to 80.
        /// </summary>
        private void TileTableInfoArchives(List<TSTTableInfoArchive> tableInfoArchives)
        {
            for (int i = 0; i < tableInfoArchives.Count; i++)
            {
                TSTTableInfoArchive tableInfoArchive = tableInfoArchives[i];
                double uY1 = tableInfoArchive.drawableArchive.Point.Y;
                double uY2 = tableInfoArchive.drawableArchive.Point.Y + (tableInfoArchive.drawableArchive.Size != null ? tableInfoArchive.drawableArchive.Size.Height : 0);
                for (int j = i + 1; j < tableInfoArchives.Count; j++)
                {
                    TSTTableInfoArchive nextTableInfoArchive = tableInfoArchives[j];
                    double tabl1 = nextTableInfoArchive.drawableArchive.Point.Y;

                    if (tabl1 >= uY1 && (tabl1 <= uY2))
                    {
                        nextTableInfoArchive.drawableArchive.Point.Y = uY2;
                    }

                }
            }

        }
        /// <summary>
        /// Bubble sort of the tables by ascending Y. Equal Y values keep their order because only a
        /// strictly greater Y swaps, and lists of zero or one table are left as they are.
        /// </summary>
        private void InitTableInfoArchives(List<TSTTableInfoArchive> tableInfoArchives)
        {
            if (tableInfoArchives.Count <= 1)
            {
                return;
            }
            for (int i = 0; i < tableInfoArchives.Count - 1; i++)
            {
                for (int j = 1; j < tableInfoArchives.Count - i; j++)
                {
                    TSTTableInfoArchive tableInfoArchiveParamA = tableInfoArchives[j - 1];
                    TSTTableInfoArchive tableInfoArchiveParamB = tableInfoArchives[j];
                    if (tableInfoArchiveParamA.drawableArchive.Point.Y > tableInfoArchiveParamB.drawableArchive.Point.Y)
                    {
                        tableInfoArchives[j - 1] = tableInfoArchiveParamB;
                        tableInfoArchives[j] = tableInfoArchiveParamA;
                    }

                }
            }
        }
        /// <summary>
        /// The six storage messages that follow the user-defined guide storage identifier are read
        /// as header and footer text. Identifiers +1 to +3 set header sections 0 to 2, and +4 to +6
        /// set footer sections 0 to 2; for identifier 100, messages 101 to 103 are headers and 104
        /// to 106 are footers. A missing storage or empty text leaves its section unset.
        /// </summary>
        private void ReadHeaderFooter(TnSheetArchive tnSheetArchive, Worksheet sheet, TspComponentInfo parentComponentInfo)
        {
            if (tnSheetArchive.userDefinedGuideStorage != null)
            {
                int hIndex = tnSheetArchive.userDefinedGuideStorage.identifier + 1;

                for (int i = 0; i < 6; i++)
                {
                    int guide_index = hIndex + i;
                    TSWPStorageArchive storageArchive = numbersData.GetTSWPStorageArchive(guide_index, NumbersMessageType.TSWPStorageArchive2001, parentComponentInfo, true);
                    if (storageArchive == null)
                    {
                        continue;
                    }
                    string text= storageArchive.text;
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    if (i < 3)
                    {
                        sheet.InnerPageSetup.SetHeader(i, text);
                    }
                    else
                    {
                        sheet.InnerPageSetup.SetFooter(i % 3, text);
                    }

                }

            }
        }

    }
}
