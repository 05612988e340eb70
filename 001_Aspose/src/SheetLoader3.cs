/*
 * Reads one worksheet's XML into the Worksheet object model through a forward-only XmlTokenReader.
 * ReadWorksheet is the entry point: it records the root attributes, then hands each child element,
 * chosen by qualified name, to a Read* method that must consume that whole element so the loop
 * resumes at the next sibling. Cell data flows from ReadSheetData through ReadRow and ReadCell
 * into a per-row buffer, then into the sheet's row store. Shared and array formulas are held in
 * sharedFormulas and pendingArrayFormulas so that later cells inside their areas become member
 * formulas. LoadDataFilterOptions flags and an optional LightCellsDataHandler decide which parts
 * are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Aspose.Cells;

/// <summary>
/// One instance serves one sheet: its fields carry the row cursor, the current row and cell, the
/// pending formula areas and the highest committed column across the whole ReadSheetData pass, so
/// its methods are not meant to be interleaved for different sheets.
/// </summary>
internal sealed class SheetLoader3
{
    /// <summary>
    /// Value kinds written into a cell record's kind slot (bwad) and into a formula's cached kind
    /// (avcz); ApplyCellValue and SetCellValue branch on them, and FormulaValue marks a cell whose
    /// bwae holds a FormulaCell rather than a plain value.
    /// </summary>
    private const ValueKind5 BlankValue = (ValueKind5)0;
    private const ValueKind5 NumericValue = (ValueKind5)1;
    private const ValueKind5 BooleanValue = (ValueKind5)2;
    private const ValueKind5 ErrorKindValue = (ValueKind5)3;
    private const ValueKind5 StringValue = (ValueKind5)4;
    private const ValueKind5 FormulaValue = (ValueKind5)5;
    private const ValueKind5 IntegerValue = (ValueKind5)6;
    private const ValueKind5 RichValue = (ValueKind5)7;

    /// <summary>
    /// Value modes that ReadCell gets from the cell's type attribute through
    /// CompatibilityChecker.bcoi; ReadCellValue decides how to parse the value element from the
    /// mode, and ApplyCellValue checks FormulaStringState to treat text as a fresh string rather
    /// than a shared-string entry.
    /// </summary>
    private const StateKind NumberState = (StateKind)0;
    private const StateKind SharedStringState = (StateKind)1;
    private const StateKind FormulaStringState = (StateKind)2;
    private const StateKind DateState = (StateKind)3;
    private const StateKind ErrorState = (StateKind)4;
    private const StateKind BooleanState = (StateKind)5;
    private const StateKind InlineStringState = (StateKind)6;

    /// <summary>
    /// Kinds returned by CellRichValue.vmg(); ReadCell discards a rich value of kind
    /// InvalidRichValue, ApplyCellValue records entity and image cells in the sheet context, and
    /// ErrorRichValue drives the spill handling for array formulas.
    /// </summary>
    private const RichValueKind EntityRichValue = (RichValueKind)0;
    private const RichValueKind ImageRichValue = (RichValueKind)1;
    private const RichValueKind ErrorRichValue = (RichValueKind)2;
    private const RichValueKind InvalidRichValue = (RichValueKind)255;

    /// <summary>
    /// Formula kinds returned by CompatibilityChecker.bcoh for the formula element; ReadCell has
    /// one branch per kind, and an unrecognised kind is skipped.
    /// </summary>
    private const CellKind3 NormalFormula = (CellKind3)0;
    private const CellKind3 ArrayFormulaKind = (CellKind3)1;
    private const CellKind3 SharedFormulaKind = (CellKind3)2;
    private const CellKind3 DataTableFormulaKind = (CellKind3)3;

    /// <summary>
    /// Node types compared with reader.GetNodeType(): ReadDataValidation steps over whitespace and
    /// non-element nodes, and ReadCellValue skips a trailing text node after a value element.
    /// </summary>
    private const NodeKind2 ElementNode = (NodeKind2)1;
    private const NodeKind2 TextNode = (NodeKind2)3;
    private const NodeKind2 WhitespaceNode = (NodeKind2)7;

    /// <summary>
    /// Format argument passed to every hyperlink that ReadHyperlink adds.
    /// </summary>
    private const CellFormatInfo DefaultHyperlinkFormat = (CellFormatInfo)0;
    /// <summary>
    /// Text mode set on the reader before the root attributes are read.
    /// </summary>
    private const ReaderFlag DefaultReaderFlag = (ReaderFlag)0;

    /// <summary>
    /// Sort-method codes returned by ParseSortMethod; any text that matches neither recognised
    /// value yields SystemDefaultSort.
    /// </summary>
    private const FlagType SystemDefaultSort = (FlagType)0;
    private const FlagType PinyinSort = (FlagType)1;
    private const FlagType StrokeCountSort = (FlagType)2;

    /// <summary>
    /// Workbook-wide load state shared across sheets: the source workbook, load settings and data
    /// filter, the style-index mapping used by GetSheetIndex, the code-name Lookup, the formula map
    /// and the lazily created drawingWriter used to parse formulas.
    /// </summary>
    [FieldFlag]
    private WorkbookLoadContext loadContext;

    /// <summary>
    /// Target worksheet, taken from sheetContext.mac in the constructor; every Read* method writes
    /// into it.
    /// </summary>
    [FieldFlag]
    internal Worksheet Sheet;

    [FieldFlag]
    private Cells cells;

    /// <summary>
    /// Row collection of the sheet; fetched again in ReadSheetData together with rowStore and
    /// wrapped into each Row object handed to the light-cells handler.
    /// </summary>
    [FieldFlag]
    private RowCollection rows;

    /// <summary>
    /// Row container obtained from cells.cbnh(); fetched again in ReadSheetData after cells.cbmz
    /// has been called, so rows go into the store current at that time. BeginRow searches it and
    /// EndRow inserts or updates rows in it.
    /// </summary>
    [FieldFlag]
    private CellCollection rowStore;

    /// <summary>
    /// Store entry for the row being read, at storedRowIndex; EndRow sets it to null when a
    /// light-cells row ends up with no cells.
    /// </summary>
    private TreeNode storedRow;

    /// <summary>
    /// Per-sheet context that receives identifiers read here (mae, maf, mag, mah, mai, maj, mak),
    /// the object map mar for OLE objects and controls, and resolves identifiers to paths through
    /// mat.
    /// </summary>
    [FieldFlag]
    private SheetContext3 sheetContext;

    /// <summary>
    /// True when rowStore is itself a RowBuffer; EndRow then updates only the key of an existing
    /// row and does not gather currentRow's cells back into it.
    /// </summary>
    private bool isRowBufferStore;

    /// <summary>
    /// Scratch buffer in which each row's cells are assembled before EndRow moves or copies them
    /// into rowStore.
    /// </summary>
    private RowBuffer rowBuffer;

    /// <summary>
    /// Buffer row currently being filled; PrepareCell, CommitCell and the array-formula helpers all
    /// address it through cellIndex.
    /// </summary>
    private TreeNode currentRow;

    /// <summary>
    /// Row wrapper over currentRow, built by BeginRow and passed to the light-cells handler in
    /// ProcessRow and inside each Cell given to ProcessCell.
    /// </summary>
    private Row currentRowObject;

    private LoadDataFilterOptions filterOptions;

    [FieldFlag]
    private LightCellsDataHandler lightCellsHandler;

    private bool useLightCells;

    /// <summary>
    /// Maps the shared index text of a shared formula to its master ArrayFormula; a later cell
    /// whose formula element carries only the index finds its master here and becomes a member.
    /// </summary>
    private readonly Hashtable sharedFormulas;

    /// <summary>
    /// Array and data-table formulas whose area covers more than the anchor cell; while an entry is
    /// here, every cell of its area that is read, skipped or missing gets a member formula, and the
    /// entry is dropped once its last row is done.
    /// </summary>
    private readonly List<ArrayFormulaTarget> pendingArrayFormulas;

    /// <summary>
    /// Workbook shared-text table: value indexes are looked up in it and strings created through
    /// Convert; each CellText's Position is raised when a cell takes it and lowered again if the
    /// cell is rejected.
    /// </summary>
    [FieldFlag]
    private readonly IItemCollection sharedStrings;

    /// <summary>
    /// Running row cursor: yyf is the row index the next row element defaults to, raised by one
    /// after each ReadRow and moved forward by a row attribute or by array-formula filling.
    /// </summary>
    private BorderStyles rowState;

    /// <summary>
    /// Record of the cell being filled, returned by currentRow.ReadValueAt in PrepareCell: bwab is
    /// its column, bwad its kind and bwae its value or formula object. It may be cellRecord itself,
    /// which CommitCell reports to the Cell wrapper.
    /// </summary>
    private CellRecord4 currentCell;

    /// <summary>
    /// Result of rowStore.FindPositionInRange for the current row: a non-negative value is the
    /// existing position, a negative one encodes the insertion point as -(position)-1. It is also
    /// passed back as the search hint for the next row, which keeps in-order rows cheap to place.
    /// </summary>
    private int storedRowIndex;

    /// <summary>
    /// Position of the current cell inside currentRow; reset to -1 at the start of each row and fed
    /// back to FindPositionInRange as the search hint.
    /// </summary>
    private int cellIndex;

    /// <summary>
    /// Style index per column, 16384 entries for columns 0..16383, filled by ReadColumn; ReadCell
    /// compares a blank cell's style against it to decide whether the blank cell needs to be
    /// stored.
    /// </summary>
    private int[] columnStyles;

    /// <summary>
    /// Custom view currently being read; set just before ReadExtensionList so that the
    /// SparklineLoader, which receives this loader, can reach it.
    /// </summary>
    internal AutoFilterEntry CurrentSortState;

    /// <summary>
    /// Reader for inline rich text, supplied from outside through SetFormulaParser; ReadCell skips
    /// inline strings while it is null.
    /// </summary>
    [FieldFlag]
    private SharedStringReader sharedStringReader;

    /// <summary>
    /// Per-cell value scratch: Mode comes from the type attribute, Format and Payload from
    /// ReadCellValue or the inline-string branch, and Position 1 marks an empty value element.
    /// Reset at the start of every cell.
    /// </summary>
    private ReaderState valueState;

    /// <summary>
    /// Whether empty cells are stored; set from workbook settings in the constructor and replaced
    /// by the data-filter flag when load settings exist.
    /// </summary>
    private bool loadBlankCells = true;

    /// <summary>
    /// The following per-kind flags follow LoadDataFilterOptions; a false flag drops plain cells of
    /// that kind, but ApplyCellValue still keeps cached results of formula cells.
    /// </summary>
    private bool loadNumericCells = true;

    private bool loadFormulas = true;

    private bool loadBoolCells = true;

    private bool loadErrorCells = true;

    private bool loadStringCells = true;

    /// <summary>
    /// Per-row record reused for every row element: ReadRow copies rowState into it, applies the
    /// row attributes, and its yyf is the row index that cells and formulas are created at.
    /// </summary>
    private readonly BorderStyles rowInfo = new BorderStyles();

    /// <summary>
    /// Reusable cell template: bwab is the running column within the row, bwac the mapped style
    /// (reset to 15 per cell), and ReadCellValue also uses it as scratch when parsing numbers.
    /// </summary>
    private readonly CellRecord4 cellRecord = new CellRecord4();

    /// <summary>
    /// Highest column of any committed cell, -1 while none; written into cells by ReadSheetData and
    /// by RestoreColumnState.
    /// </summary>
    private int maxColumn = -1;

    internal SheetLoader3(WorkbookLoadContext context, SheetContext3 sheetContext)
    {
        loadContext = context;
        this.sheetContext = sheetContext;
        Sheet = sheetContext.mac;
        cells = Sheet.Cells;
        rowStore = cells.cbnh();
        rows = cells.Rows;
        sharedFormulas = new Hashtable();
        pendingArrayFormulas = new List<ArrayFormulaTarget>(5);
        // Shared-text table taken from the workbook's worksheet collection, so indexes refer to
        // workbook-wide entries.
        sharedStrings = loadContext.SourceWorkbook.Worksheets.cjbz;
        // Blank cells are stored unless the workbook setting civd is set; the filter flags below
        // replace this when load settings exist.
        loadBlankCells = !loadContext.SourceWorkbook.Settings.civd;
        // Every column starts with style 15, the same value ReadCell gives a cell without a style
        // attribute, so an unstyled blank cell in an unstyled column matches and is not stored.
        columnStyles = new int[16384];
        for (int i = 0; i < columnStyles.Length; i++)
        {
            columnStyles[i] = 15;
        }
        // Without load settings every kind of data is loaded and no light-cells handler is used;
        // otherwise each cell kind follows its filter flag and useLightCells is true only when a
        // handler is set.
        if (context.LoadSettings == null)
        {
            filterOptions = LoadDataFilterOptions.All;
            lightCellsHandler = null;
            useLightCells = false;
        }
        else
        {
            filterOptions = context.DataFilter;
            lightCellsHandler = context.LoadSettings.LightCellsDataHandler;
            useLightCells = lightCellsHandler != null;
            loadBlankCells = (filterOptions & LoadDataFilterOptions.CellBlank) != 0;
            loadNumericCells = (filterOptions & LoadDataFilterOptions.CellNumeric) != 0;
            loadFormulas = (filterOptions & LoadDataFilterOptions.Formula) != 0;
            loadBoolCells = (filterOptions & LoadDataFilterOptions.CellBool) != 0;
            loadErrorCells = (filterOptions & LoadDataFilterOptions.CellError) != 0;
            loadStringCells = (filterOptions & LoadDataFilterOptions.CellString) != 0;
        }
        valueState = new ReaderState();
    }

    /// <summary>
    /// Publishes maxColumn into cells only while cells.cbmv still holds -1, so a value already set
    /// is left alone; maxColumn is -1 itself when no cell was committed.
    /// </summary>
    internal void RestoreColumnState()
    {
        if (cells.cbmv == -1)
        {
            cells.cbmz((short)maxColumn);
        }
    }

    /// <summary>
    /// Entry point for one worksheet element. Root attributes are handled first, then each child
    /// element goes to its reader; every branch consumes its element completely, which is what lets
    /// DocumentHelpers.AdvanceToStart find the next sibling.
    /// </summary>
    internal void ReadWorksheet(XmlTokenReader reader)
    {
        // Created on demand because the root-attribute, sheet-property and alternate-content
        // readers write into Sheet.ciyj.
        if (Sheet.ciyj == null)
        {
            Sheet.ciyj = new SheetExtension();
        }
        // ReadWorksheetAttributes returns true in all paths of its shown code, so this early exit
        // is not taken by it.
        if (!ReadWorksheetAttributes(reader))
        {
            return;
        }
        if (reader.IsEmptyElement())
        {
            return;
        }
        // An existing formula writer is bound to this sheet before any formulas are read; when it
        // is null, later readers create it on first use.
        if (loadContext.drawingWriter != null)
        {
            loadContext.drawingWriter.adry(Sheet);
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301121643))
            {
                ReadSheetViews(reader);
            }
            else if (name == StringTable.xjd(-301145849))
            {
                ReadSheetFormatProperties(reader);
            }
            else if (name == StringTable.xjd(-301144363))
            {
                ReadColumns(reader);
            }
            else if (name == StringTable.xjd(-301130322))
            {
                ReadSheetData(reader);
                // When workbook.cisg.aocx() is true after sheet data, the rest of the worksheet
                // element is skipped and reading stops; ReadSheetData applies the same check
                // before each row.
                if (loadContext.SourceWorkbook.cisg.aocx())
                {
                    reader.SkipElementContent();
                    return;
                }
            }
            else if (name == StringTable.xjd(-301165549))
            {
                ReadScenarios(reader);
            }
            else if (name == StringTable.xjd(-301145939))
            {
                ReadMergeCells(reader);
            }
            else if (name == StringTable.xjd(-301142605))
            {
                ReadDataValidations(reader, false);
            }
            else if (name == StringTable.xjd(-301144558))
            {
                ReadHyperlinks(reader);
            }
            else if (name == StringTable.xjd(-301145363))
            {
                ReadPrintOptions(reader, Sheet.cjaf());
            }
            else if (name == StringTable.xjd(-301122675))
            {
                ReadPageMargins(reader, Sheet.cjaf());
            }
            else if (name == StringTable.xjd(-301122573))
            {
                ReadPageSetup(reader, Sheet.cjaf(), null);
            }
            else if (name == StringTable.xjd(-301123250))
            {
                ReadHeaderFooter(reader, Sheet.cjaf());
            }
            else if (name == StringTable.xjd(-301165496))
            {
                ReadIgnoredErrors(reader);
            }
            else if (name == StringTable.xjd(-301165193))
            {
                ReadSmartTags(reader);
            }
            else if (name == StringTable.xjd(-301121960))
            {
                ReadPageBreaks(reader, true, Sheet.cjad(), Sheet.cjae());
            }
            else if (name == StringTable.xjd(-301121627))
            {
                ReadPageBreaks(reader, false, Sheet.cjad(), Sheet.cjae());
            }
            else if (name == StringTable.xjd(-301122752))
            {
                ReadLegacyDrawing(reader);
            }
            else if (name == StringTable.xjd(-301432212))
            {
                ReadDrawing(reader);
            }
            else if (name == StringTable.xjd(-301144463))
            {
                ReadConditionalFormatting(reader, false);
            }
            else if (name == StringTable.xjd(-301142509))
            {
                ReadAutoFilter(reader, sheetContext.mac.AutoFilter, FilterCategory.None);
            }
            else if (name == StringTable.xjd(-301142424))
            {
                ReadSortSettings(reader, sheetContext.mac.cjak());
            }
            else if (name == StringTable.xjd(-301143700))
            {
                ReadSheetProtection(reader, Sheet.cizp());
            }
            else if (name == StringTable.xjd(-301121666))
            {
                ReadSheetProperties(reader);
            }
            else if (name == StringTable.xjd(-301143630))
            {
                ReadControls(reader, false);
            }
            else if (name == StringTable.xjd(-301143819))
            {
                ReadOleObjects(reader);
            }
            else if (name == StringTable.xjd(-301123404))
            {
                ReadLegacyDrawingHeaderFooter(reader);
            }
            else if (name == StringTable.xjd(-301123426))
            {
                ReadBackgroundPicture(reader);
            }
            else if (name == StringTable.xjd(-301143876))
            {
                ReadCustomProperties(reader);
            }
            else if (name == StringTable.xjd(-301123448))
            {
                ReadCustomSheetViews(reader);
            }
            else if (name == StringTable.xjd(-301125070))
            {
                ReadExtensionList(reader);
            }
            else if (name == StringTable.xjd(-301143745))
            {
                ReadProtectedRanges(reader);
            }
            else if (name == StringTable.xjd(-301139616))
            {
                ReadAlternateContent(reader);
            }
            else if (name == StringTable.xjd(-301165507))
            {
                ReadCellWatches(reader);
            }
            else
            {
                // Unrecognised child elements are skipped whole, keeping the reader aligned on
                // sibling boundaries.
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Adds one cell-watch name per matching child that carries the name attribute; children
    /// without it, and other children, are skipped.
    /// </summary>
    private void ReadCellWatches(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301165533))
            {
                string cellName = reader.GetAttributeValue(StringTable.xjd(-301432573), null);
                if (cellName != null)
                {
                    Sheet.CellWatches.Add(cellName);
                }
            }
            // Skipped for every child, matching or not, because reading an attribute leaves the
            // reader on the child's start tag.
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Honours the SheetSettings filter; the collection's own attributes (two integers defaulting
    /// to 1 and an area list) are read before the scenario children.
    /// </summary>
    private void ReadScenarios(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        ScenarioCollection scenarios = Sheet.Scenarios;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301165565))
                {
                    scenarios.chqw = reader.ReadValueInt(1);
                }
                else if (name == StringTable.xjd(-301314091))
                {
                    scenarios.chqx = reader.ReadValueInt(1);
                }
                else if (name == StringTable.xjd(-301115696))
                {
                    // A new list is created for each such attribute, replacing any earlier one,
                    // and filled by splitting the area text on spaces.
                    scenarios.chqy = new ArrayList();
                    AddCellAreas(reader.GetValue(), scenarios.chqy);
                }
            }
            // Returns the reader from the attribute list to the element so IsEmptyElement and Read
            // act on the element itself.
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301165443))
            {
                ReadScenario(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds one scenario; it is added to the sheet before its attributes are read, so the
    /// collection holds it even if the element turns out to be empty.
    /// </summary>
    private void ReadScenario(XmlTokenReader reader)
    {
        Scenario scenario = new Scenario();
        Sheet.Scenarios.chra(scenario);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301122550))
                {
                    scenario.chqq = reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301208464))
                {
                    scenario.chqt = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301163811))
                {
                    scenario.chqu = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301357850))
                {
                    scenario.chqr = reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301107517))
                {
                    scenario.chqs = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // Each matching child adds an input cell to the scenario and fills it from attributes;
            // every child, matching or not, is then skipped.
            if (reader.GetQualifiedName() == StringTable.xjd(-301165458))
            {
                ScenarioInputCell inputCell = new ScenarioInputCell();
                scenario.InputCells.chrj(inputCell);
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        string name = reader.GetQualifiedName();
                        if (name == StringTable.xjd(-301124946))
                        {
                            inputCell.chrf = reader.ReadValueBool(false);
                        }
                        else if (name == StringTable.xjd(-301118764))
                        {
                            inputCell.chre = reader.ReadValueInt(0);
                        }
                        else if (name == StringTable.xjd(-301432573))
                        {
                            inputCell.chrh(reader.ReadValueString());
                        }
                        else if (name == StringTable.xjd(-301165475))
                        {
                            inputCell.chrg = reader.ReadValueBool(false);
                        }
                        else if (name == StringTable.xjd(-301377566))
                        {
                            inputCell.chrd = reader.ReadValueString();
                        }
                    }
                }
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Reads only the branches matching the first table name; within them, children that are not a
    /// control list or a legacy drawing are kept as raw XML in Sheet.ciyj.oqk.
    /// </summary>
    [BoolFlag(true)]
    private void ReadAlternateContent(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301139639))
            {
                ReadAlternateContentBranch(reader, StringTable.xjd(-301143630), Sheet.ciyj.oqk);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Each matching child adds one ErrorCheckOption. Every boolean attribute disables its check
    /// when true: SetErrorCheck receives the negated value, so an attribute read as true gives
    /// SetErrorCheck(type, false), and absent attributes leave the option's defaults.
    /// </summary>
    private void ReadIgnoredErrors(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        ErrorCheckOptionCollection options = Sheet.cjbb();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301165124))
            {
                int index = options.Add();
                ErrorCheckOption option = options[index];
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.xjd(-301115696))
                    {
                        // The area attribute becomes a new ArrayList of cell areas, split on
                        // spaces.
                        ArrayList areas = new ArrayList();
                        AddCellAreas(reader.GetValue(), areas);
                        option.ceyh = areas;
                    }
                    else if (name == StringTable.xjd(-301165062))
                    {
                        option.SetErrorCheck(ErrorCheckType.NumberStoredAsText, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165256))
                    {
                        option.SetErrorCheck(ErrorCheckType.EmptyCellRef, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165273))
                    {
                        option.SetErrorCheck(ErrorCheckType.TableDataValidation, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165151))
                    {
                        option.SetErrorCheck(ErrorCheckType.EvaluationError, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165167))
                    {
                        option.SetErrorCheck(ErrorCheckType.TwoDigitTextYear, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165087))
                    {
                        option.SetErrorCheck(ErrorCheckType.InconsistRange, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165098))
                    {
                        option.SetErrorCheck(ErrorCheckType.UnlockedFormula, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301334521))
                    {
                        option.SetErrorCheck(ErrorCheckType.InconsistFormula, !reader.ReadValueBool(false));
                    }
                    else if (name == StringTable.xjd(-301165298))
                    {
                        option.SetErrorCheck(ErrorCheckType.CalculatedColumn, !reader.ReadValueBool(false));
                    }
                }
                reader.ResetToRoot();
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Honours the SheetSettings filter; each matching child is a per-cell group of smart tags.
    /// </summary>
    private void ReadSmartTags(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301165209))
            {
                ReadCellSmartTags(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Registers the cell name through Sheet.cjbp().Add and uses the returned index to pick the
    /// collection in Sheet.cizi that the tags are added to. Empty elements are skipped before
    /// anything is registered.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCellSmartTags(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        string cellName = reader.GetAttributeValue(StringTable.xjd(-301432573), null);
        int index = Sheet.cjbp().Add(cellName);
        Aspose.Cells.Markup.SmartTagCollection smartTags = Sheet.cizi[index];
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301165237))
            {
                ReadSmartTag(reader, smartTags);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one smart tag: attributes first, then property children. typeIndex defaults to -1 when
    /// the attribute is missing.
    /// </summary>
    [BoolFlag(true)]
    private void ReadSmartTag(XmlTokenReader reader, Aspose.Cells.Markup.SmartTagCollection smartTags)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int typeIndex = -1;
        bool deleted = false;
        bool xmlBased = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301357884))
                {
                    typeIndex = reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301124946))
                {
                    deleted = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301143368))
                {
                    xmlBased = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        // typeIndex selects an entry of Sheet.cixw.cjgm(); a value above the count skips the whole
        // tag.
        if (typeIndex > Sheet.cixw.cjgm().Count)
        {
            reader.SkipElementContent();
            return;
        }
        Aspose.Cells.Markup.SmartTag smartTag = new Aspose.Cells.Markup.SmartTag(smartTags);
        smartTag.cfxd(Sheet.cixw.cjgm()[typeIndex]);
        smartTags.cfxj(smartTag);
        smartTag.Deleted = deleted;
        // This cfxd overload receives the boolean flag, while the earlier call received the type
        // entry.
        smartTag.cfxd(xmlBased);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301143383))
            {
                // A property is added only when its key attribute is present; the value may stay
                // null.
                if (reader.HasAttributes())
                {
                    string key = null;
                    string value = null;
                    while (reader.MoveToNextAttribute())
                    {
                        string name = reader.GetQualifiedName();
                        if (name == StringTable.xjd(-301143396))
                        {
                            key = reader.ReadValueString();
                        }
                        else if (name == StringTable.xjd(-301377566))
                        {
                            value = reader.ReadValueString();
                        }
                    }
                    if (key != null)
                    {
                        smartTag.Properties.Add(key, value);
                    }
                }
                reader.ResetToRoot();
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Honours the SheetSettings filter. Each matching child with attributes describes one editable
    /// range; spinCount defaults to 100000 when its attribute is absent.
    /// </summary>
    [BoolFlag(true)]
    private void ReadProtectedRanges(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301143775) && reader.HasAttributes())
            {
                string rangeName = null;
                string areas = null;
                string password = null;
                string securityDescriptor = null;
                string algorithmName = null;
                byte[] hashValue = null;
                byte[] saltValue = null;
                int spinCount = 100000;
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.xjd(-301357850))
                    {
                        rangeName = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301115696))
                    {
                        areas = reader.GetValue();
                    }
                    else if (name == StringTable.xjd(-301143788))
                    {
                        password = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301143803))
                    {
                        securityDescriptor = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301163665))
                    {
                        algorithmName = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301163693))
                    {
                        saltValue = reader.GetValueBytes();
                    }
                    else if (name == StringTable.xjd(-301426967))
                    {
                        hashValue = reader.GetValueBytes();
                    }
                    else if (name == StringTable.xjd(-301427195))
                    {
                        spinCount = reader.ReadValueInt(100000);
                    }
                }
                reader.ResetToRoot();
                // A range is created only with both a name and non-empty area text; other children
                // are only skipped.
                if (rangeName != null && areas != null && areas.Length > 0)
                {
                    ArrayList areaList = new ArrayList();
                    AddCellAreas(areas, areaList);
                    int index = Sheet.AllowEditRanges.cgvo(rangeName, areaList);
                    ProtectedRange protectedRange = Sheet.AllowEditRanges[index];
                    // Hash-based protection data wins: the legacy password is used only when the
                    // algorithm name or hash value is missing.
                    if (algorithmName != null && hashValue != null)
                    {
                        protectedRange.cgvl().abki = algorithmName;
                        protectedRange.cgvl().abkj = saltValue;
                        protectedRange.cgvl().abkk = hashValue;
                        protectedRange.cgvl().abkl = spinCount;
                    }
                    else if (!string.IsNullOrEmpty(password))
                    {
                        // The password text is parsed as hexadecimal with invariant culture, so
                        // CC1A gives 52250; text that is not hex throws FormatException and a
                        // value above FFFF throws OverflowException from ushort.Parse.
                        protectedRange.cgvl(ushort.Parse(password, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    }
                    protectedRange.SecurityDescriptor = securityDescriptor;
                }
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// The extension list is delegated to a new SparklineLoader, which receives this loader and so
    /// can reach its internal members such as CurrentSortState.
    /// </summary>
    private void ReadExtensionList(XmlTokenReader reader)
    {
        SparklineLoader sparklineLoader = new SparklineLoader(loadContext, sheetContext);
        sparklineLoader.ReadSparklineGroups(reader, this);
    }

    /// <summary>
    /// Honours the SheetSettings filter and skips the whole element when loading with IsReading set
    /// while the worksheet collection's cjeq() is null.
    /// </summary>
    private void ReadCustomSheetViews(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        if (loadContext.IsReading && Sheet.Workbook.Worksheets.cjeq() == null)
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301123343))
            {
                ReadCustomSheetView(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds one custom view (an AutoFilterEntry, here called sortState) and registers it through
    /// Sheet.cjbq().abxd before reading attributes. Several setters are overloads told apart by
    /// argument type: avgm takes a ViewType, a bool, a VisibilityType or a row index.
    /// </summary>
    private void ReadCustomSheetView(XmlTokenReader reader)
    {
        AutoFilterEntry sortState = new AutoFilterEntry(Sheet);
        Sheet.cjbq().abxd(sortState);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301123371))
                {
                    sortState.avgc = reader.ReadValueGuid();
                }
                else if (name == StringTable.xjd(-301123268))
                {
                    if (reader.ValueEquals(StringTable.xjd(-301140776)))
                    {
                        sortState.avgm(ViewType.PageLayoutView);
                    }
                    else if (reader.ValueEquals(StringTable.xjd(-301121739)))
                    {
                        sortState.avgm(ViewType.PageBreakPreview);
                    }
                }
                else if (name == StringTable.xjd(-301123390))
                {
                    sortState.avhh(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123520))
                {
                    sortState.avgs(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123529))
                {
                    // The scale flag is inverted: an attribute read as true makes IsPercentScale
                    // false.
                    sortState.avgr().IsPercentScale = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301123475))
                {
                    sortState.avgo(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123085))
                {
                    sortState.avhi(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123287))
                {
                    sortState.avgz(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123545))
                {
                    sortState.avgn(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123147))
                {
                    sortState.avgt(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123573))
                {
                    sortState.avgm(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123188))
                {
                    sortState.avgu(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123462))
                {
                    sortState.avhb(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123491))
                {
                    sortState.avhd(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123175))
                {
                    sortState.avgx(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301305047))
                {
                    sortState.avgw(reader.ReadValueInt(100));
                }
                else if (name == StringTable.xjd(-301123118))
                {
                    if (reader.ValueEquals(StringTable.xjd(-301208464)))
                    {
                        sortState.avgm(VisibilityType.Hidden);
                    }
                    else if (reader.ValueEquals(StringTable.xjd(-301123101)))
                    {
                        sortState.avgm(VisibilityType.VeryHidden);
                    }
                }
                else if (name == StringTable.xjd(-301123365))
                {
                    sortState.avgx(reader.ReadValueInt(64));
                }
                else if (name == StringTable.xjd(-301333727))
                {
                    sortState.avhf(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123122))
                {
                    // The top-left cell name is split into row and column indexes, which go to
                    // avgm and avgn.
                    int rowIndex;
                    int columnIndex;
                    CellsHelper.CellNameToIndex(reader.GetValue(), out rowIndex, out columnIndex);
                    sortState.avgm(rowIndex);
                    sortState.avgn(columnIndex);
                }
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        // Collects the pane and selections from the children and applies them to the view after
        // all children are read.
        TableBinding2 binding = new TableBinding2();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301142509))
            {
                ReadAutoFilter(reader, sortState.avgo(), FilterCategory.None);
            }
            else if (name == StringTable.xjd(-301121627))
            {
                ReadPageBreaks(reader, false, sortState.avgs(), sortState.avgt());
            }
            else if (name == StringTable.xjd(-301121960))
            {
                ReadPageBreaks(reader, true, sortState.avgs(), sortState.avgt());
            }
            else if (name == StringTable.xjd(-301123250))
            {
                ReadHeaderFooter(reader, sortState.avgr());
            }
            else if (name == StringTable.xjd(-301122675))
            {
                ReadPageMargins(reader, sortState.avgr());
            }
            else if (name == StringTable.xjd(-301122573))
            {
                ReadPageSetup(reader, sortState.avgr(), sortState);
            }
            else if (name == StringTable.xjd(-301145337))
            {
                binding.btps = ReadRangeRecord(reader);
            }
            else if (name == StringTable.xjd(-301161720))
            {
                if (reader.HasAttributes())
                {
                    ParameterItem selection = new ParameterItem();
                    selection.bhbc = reader.GetAttributeValue(StringTable.xjd(-301145271), null);
                    selection.bhbe = reader.GetAttributeValue(StringTable.xjd(-301115696), null);
                    selection.bhbb = reader.GetAttributeValue(StringTable.xjd(-301145337), null);
                    selection.bhbd = reader.GetAttributeInt(StringTable.xjd(-301145928), null, selection.bhbd);
                    binding.btpt.Add(selection);
                }
                reader.SkipElementContent();
            }
            else if (name == StringTable.xjd(-301145363))
            {
                ReadPrintOptions(reader, sortState.avgr());
            }
            else if (name == StringTable.xjd(-301125070))
            {
                // Published before the extension list is read so code reached through
                // ReadExtensionList can find the view being built.
                CurrentSortState = sortState;
                ReadExtensionList(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        binding.btpu(sortState);
    }

    /// <summary>
    /// Honours the DocumentProperties filter. A new table replaces sheetContext.mak and maps each
    /// child's name attribute to its second attribute; a later child with the same name overwrites
    /// the earlier one.
    /// </summary>
    private void ReadCustomProperties(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.DocumentProperties) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        sheetContext.mak = new Hashtable();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301143899))
            {
                string propertyName = null;
                string relationId = null;
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        string name = reader.GetQualifiedName();
                        if (name == StringTable.xjd(-301357850))
                        {
                            propertyName = reader.ReadValueString();
                        }
                        else if (name == StringTable.xjd(-301379500))
                        {
                            relationId = reader.ReadValueString();
                        }
                    }
                    reader.ResetToRoot();
                }
                sheetContext.mak[propertyName] = relationId;
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Stores the attribute value, skips the element, then throws CellsException with InvalidData
    /// when the attribute was missing; the context then already holds null.
    /// </summary>
    private void ReadBackgroundPicture(XmlTokenReader reader)
    {
        sheetContext.mai = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
        reader.SkipElementContent();
        if (sheetContext.mai == null)
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301140960));
        }
    }

    /// <summary>
    /// OLE objects appear either directly or wrapped in alternate content; the wrapped form is read
    /// through its choice branches.
    /// </summary>
    private void ReadOleObjects(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301419359))
            {
                ReadOleObject(reader, false);
            }
            else if (name == StringTable.xjd(-301139616))
            {
                ReadAlternateContentChoice(reader, true, StringTable.xjd(-301419359));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// With useChoice true only children matching the first table name are read as branches,
    /// otherwise only those matching the second; every caller here passes true. Other children are
    /// skipped.
    /// </summary>
    private void ReadAlternateContentChoice(XmlTokenReader reader, bool useChoice, string elementName)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301139639))
            {
                if (useChoice)
                {
                    ReadAlternateContentBranch(reader, elementName, null);
                    continue;
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139644) && !useChoice)
            {
                ReadAlternateContentBranch(reader, elementName, null);
                continue;
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Reads the element named by elementName with the matching reader and any legacy drawing;
    /// other children are kept as raw XML text when rawElements is given, and skipped otherwise.
    /// </summary>
    private void ReadAlternateContentBranch(XmlTokenReader reader, string elementName, ArrayList rawElements)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == elementName)
            {
                if (elementName == StringTable.xjd(-301419359))
                {
                    ReadOleObject(reader, true);
                }
                else if (elementName == StringTable.xjd(-301430434))
                {
                    ReadControl(reader, true);
                }
                else if (elementName == StringTable.xjd(-301143630))
                {
                    ReadControls(reader, true);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301122752))
            {
                ReadLegacyDrawing(reader);
            }
            else if (rawElements != null)
            {
                rawElements.Add(reader.ToXmlString());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds one OLE object entry; without attributes the element is skipped and nothing is
    /// recorded.
    /// </summary>
    private void ReadOleObject(XmlTokenReader reader, bool fromAlternateContent)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        DataSourceEntry entry = new DataSourceEntry(fromAlternateContent);
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301144005))
            {
                entry.acwb = reader.ValueEquals(StringTable.xjd(-301144012));
            }
            else if (name == StringTable.xjd(-301143951))
            {
                entry.acwc = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301133138))
            {
                entry.acvy = reader.ReadValueString();
            }
            else if (name == StringTable.xjd(-301379500))
            {
                // Identifiers are resolved through sheetContext.mat; an unresolved one leaves the
                // path unset instead of failing.
                FilePathInfo target = sheetContext.mat(reader.ReadValueString());
                if (target != null)
                {
                    entry.awbm = target.resolvedPath;
                }
            }
            else if (name == StringTable.xjd(-301087108))
            {
                entry.awbl = reader.ReadValueString();
            }
            else if (name == StringTable.xjd(-301241856))
            {
                entry.acvz = reader.ReadValueString();
            }
            else if (name == StringTable.xjd(-301144040))
            {
                entry.acwa = reader.ValueEquals(StringTable.xjd(-301144056));
            }
        }
        reader.ResetToRoot();
        // Stored in sheetContext.mar under a table prefix plus awbl, so a later object with the
        // same awbl replaces the earlier one.
        sheetContext.mar[StringTable.xjd(-301429044) + entry.awbl] = entry;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // Only children of the matching name with attributes are examined; each child is
            // skipped afterwards.
            if (reader.GetQualifiedName() == StringTable.xjd(-301143966) && reader.HasAttributes())
            {
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.xjd(-301379500))
                    {
                        string relationId = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
                        FilePathInfo target = sheetContext.mat(relationId);
                        if (target != null)
                        {
                            entry.awbn = target.resolvedPath;
                        }
                    }
                    else if (name == StringTable.xjd(-301163811))
                    {
                        entry.awbo = reader.ReadValueBool(true);
                    }
                }
                reader.ResetToRoot();
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Skipped when ShapeCollection.ceku reports that the current filter excludes shapes.
    /// </summary>
    private void ReadControls(XmlTokenReader reader, bool fromAlternateContent)
    {
        if (Aspose.Cells.Drawing.ShapeCollection.ceku(filterOptions))
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301430434))
            {
                ReadControl(reader, fromAlternateContent);
            }
            else if (name == StringTable.xjd(-301139616))
            {
                ReadAlternateContentChoice(reader, true, StringTable.xjd(-301430434));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// A control object is built only when the element has attributes; it is stored in
    /// sheetContext.mar under the same key scheme as OLE objects, and without attributes the
    /// element is skipped.
    /// </summary>
    private void ReadControl(XmlTokenReader reader, bool fromAlternateContent)
    {
        ControlShapeInfo control = null;
        if (reader.HasAttributes())
        {
            control = new ControlShapeInfo(fromAlternateContent);
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301087108))
                {
                    control.awbl = reader.ReadValueString();
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301379500))
                {
                    FilePathInfo target = sheetContext.mat(reader.ReadValueString());
                    if (target != null)
                    {
                        control.awbm = target.resolvedPath;
                        control.ygc = target.asvo;
                    }
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301357850))
                {
                    control.awbk = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
            sheetContext.mar[StringTable.xjd(-301429044) + control.awbl] = control;
        }
        if (control == null || reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301143645))
            {
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.xjd(-301379500))
                    {
                        string relationId = reader.ReadValueString();
                        // An attribute read as null is passed over without touching the control.
                        if (relationId == null)
                        {
                            continue;
                        }
                        FilePathInfo target = sheetContext.mat(relationId);
                        if (target != null)
                        {
                            control.awbn = target.resolvedPath;
                        }
                    }
                    else if (name == StringTable.xjd(-301143999))
                    {
                        control.ygd = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301120225))
                    {
                        control.yge = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301163811))
                    {
                        control.ygf = reader.ReadValueBool(false);
                    }
                }
                reader.ResetToRoot();
                // After the attributes, the child element itself is captured as a tree in awbp.
                control.awbp = reader.BuildTree(null, false);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Baseline applied before reading protection attributes, so any attribute that is absent keeps
    /// these values rather than earlier ones.
    /// </summary>
    private static void ResetProtection(Protection protection)
    {
        protection.AllowDeletingColumn = false;
        protection.AllowDeletingRow = false;
        protection.AllowEditingContent = true;
        protection.AllowEditingObject = true;
        protection.AllowEditingScenario = true;
        protection.AllowFiltering = false;
        protection.AllowFormattingCell = false;
        protection.AllowFormattingColumn = false;
        protection.AllowFormattingRow = false;
        protection.AllowInsertingColumn = false;
        protection.AllowInsertingHyperlink = false;
        protection.AllowInsertingRow = false;
        protection.AllowSelectingLockedCell = true;
        protection.AllowSelectingUnlockedCell = true;
        protection.AllowSorting = false;
        protection.AllowUsingPivotTable = false;
    }

    /// <summary>
    /// Each boolean attribute names a restriction, so the Allow property receives the negated
    /// value: an attribute read as true gives false. The baseline reset happens only when the
    /// element has attributes; hash data goes into protection.cgvu().
    /// </summary>
    internal static void ReadSheetProtection(XmlTokenReader reader, Protection protection)
    {
        if (reader.HasAttributes())
        {
            ResetProtection(protection);
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301143788))
                {
                    int password = reader.ReadValueInt(0, 4);
                    if (reader.IsNil())
                    {
                        protection.cgvu((ushort)password);
                    }
                }
                else if (name == StringTable.xjd(-301226494) || name == StringTable.xjd(-301426237))
                {
                    protection.AllowEditingContent = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301330914))
                {
                    protection.AllowEditingObject = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301165549))
                {
                    protection.AllowEditingScenario = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301143722))
                {
                    protection.AllowFormattingCell = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301143740))
                {
                    protection.AllowFormattingColumn = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142360))
                {
                    protection.AllowFormattingRow = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142369))
                {
                    protection.AllowInsertingColumn = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142397))
                {
                    protection.AllowInsertingRow = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142286))
                {
                    protection.AllowInsertingHyperlink = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142309))
                {
                    protection.AllowDeletingColumn = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142321))
                {
                    protection.AllowDeletingRow = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142466))
                {
                    protection.AllowSelectingLockedCell = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142490))
                {
                    protection.AllowSorting = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142509))
                {
                    protection.AllowFiltering = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301079723))
                {
                    protection.AllowUsingPivotTable = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142526))
                {
                    protection.AllowSelectingUnlockedCell = !reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301163665))
                {
                    protection.cgvu().abki = reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301163693))
                {
                    protection.cgvu().abkj = reader.GetValueBytes();
                }
                else if (name == StringTable.xjd(-301426967))
                {
                    protection.cgvu().abkk = reader.GetValueBytes();
                }
                else if (name == StringTable.xjd(-301427195))
                {
                    protection.cgvu().abkl = reader.ReadValueInt(100000);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Reads the sort-state attributes into the sorter, then each matching child as one sort
    /// condition.
    /// </summary>
    internal static void ReadSortSettings(XmlTokenReader reader, DataSorter sorter)
    {
        ReadSortStateAttributes(reader, sorter);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301142115))
            {
                ReadSortCondition(reader, sorter);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds sort keys from one condition element. The sort type is read first by name because the
    /// icon attributes depend on key.Type and may come before it in attribute order; the loop reads
    /// the same attribute again.
    /// </summary>
    private static void ReadSortCondition(XmlTokenReader reader, DataSorter sorter)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        DataSorterKey key = new DataSorterKey(sorter);
        string sortBy = reader.GetAttributeValue(StringTable.xjd(-301142032), null);
        // The type texts are compared with table strings; an unmatched text leaves the key's
        // default type.
        if (sortBy == StringTable.xjd(-301358120))
        {
            key.cdec = SortOnType.Value;
        }
        else if (sortBy == StringTable.xjd(-301142045))
        {
            key.cdec = SortOnType.CellColor;
        }
        else if (sortBy == StringTable.xjd(-301321577))
        {
            key.cdec = SortOnType.FontColor;
        }
        else if (sortBy == StringTable.xjd(-301142061))
        {
            key.cdec = SortOnType.Icon;
        }
        string reference = null;
        while (reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301142143))
            {
                key.cdeg = reader.ReadValueString();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301095755))
            {
                key.cdeb = reader.ReadValueBool(false) ? SortOrder.Descending : SortOrder.Ascending;
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301121054))
            {
                int dxfId = reader.ReadValueInt(0);
                key.cdej(dxfId);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301142072))
            {
                if (key.Type == SortOnType.Icon)
                {
                    key.cdej(key.IconSetType, reader.ReadValueInt(0));
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301109079))
            {
                if (key.Type == SortOnType.Icon)
                {
                    key.cdej(EnumStringConverter.TextToIconSet(reader.GetValue()), key.IconId);
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301281865))
            {
                reference = reader.GetValue();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301142032))
            {
                if (reader.ValueEquals(StringTable.xjd(-301358120)))
                {
                    key.cdec = SortOnType.Value;
                }
                else if (reader.ValueEquals(StringTable.xjd(-301142045)))
                {
                    key.cdec = SortOnType.CellColor;
                }
                else if (reader.ValueEquals(StringTable.xjd(-301321577)))
                {
                    key.cdec = SortOnType.FontColor;
                }
                else if (reader.ValueEquals(StringTable.xjd(-301142061)))
                {
                    key.cdec = SortOnType.Icon;
                }
            }
        }
        // Without a reference area nothing is added to the sorter.
        if (reference == null)
        {
            return;
        }
        sorter.cddd(key);
        CellArea area = (CellArea)CellArea.cbll(reference, true);
        int index;
        int lastIndex;
        // One key per row when key.cdej().SortLeftToRight is true, otherwise one per column: for a
        // reference covering columns 1..3, the first key gets index 1 and copies with indexes 2
        // and 3 are added.
        if (key.cdej().SortLeftToRight)
        {
            index = area.StartRow;
            lastIndex = area.EndRow;
        }
        else
        {
            index = area.StartColumn;
            lastIndex = area.EndColumn;
        }
        key.cdea = index;
        while (index < lastIndex)
        {
            index++;
            DataSorterKey nextKey = new DataSorterKey(sorter);
            nextKey.cdej(key, null);
            nextKey.cdea = index;
            sorter.cddd(nextKey);
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
    }

    /// <summary>
    /// Copies case sensitivity, orientation, the reference area and the sort method from
    /// attributes; an element without attributes is skipped here.
    /// </summary>
    private static void ReadSortStateAttributes(XmlTokenReader reader, DataSorter sorter)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        while (reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301142440))
            {
                sorter.CaseSensitive = reader.ReadValueBool(false);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301142452))
            {
                sorter.SortLeftToRight = reader.ReadValueBool(false);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301281865))
            {
                sorter.cddd((CellArea)CellArea.cbll(reader.GetValue(), true));
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301142093))
            {
                sorter.cdcw = ParseSortMethod(reader.GetValue());
            }
        }
        reader.ResetToRoot();
    }

    /// <summary>
    /// Maps sort-method text to a code by comparing with two table strings; any other text,
    /// including null, gives SystemDefaultSort.
    /// </summary>
    private static FlagType ParseSortMethod(string text)
    {
        if (text == StringTable.xjd(-301142110))
        {
            return PinyinSort;
        }
        if (text == StringTable.xjd(-301286145))
        {
            return StrokeCountSort;
        }
        return SystemDefaultSort;
    }

    /// <summary>
    /// Sets the filter range from the reference attribute, then reads filter-column children and an
    /// optional sort state. GetAttributeValue is given string.Empty as its default for a missing
    /// attribute.
    /// </summary>
    internal static void ReadAutoFilter(XmlTokenReader reader, AutoFilter autoFilter, FilterCategory category)
    {
        string range = reader.GetAttributeValue(StringTable.xjd(-301281865), string.Empty);
        if (range == null)
        {
            if (autoFilter.cbgy())
            {
                autoFilter.cbhb();
            }
            else
            {
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301191255));
            }
        }
        else
        {
            autoFilter.cbgx(range, false);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301142213))
            {
                ReadFilterColumn(reader, autoFilter, category);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301142424))
            {
                ReadSortSettings(reader, autoFilter.Sorter);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// The typed filter readers share one pattern: a FilterColumn is built on autoFilter.cbgt with
    /// the column index and button flags, the typed filter is attached through cfcw, and attributes
    /// fill it. The caller adds the returned column.
    /// </summary>
    private static FilterColumn ReadDynamicFilter(XmlTokenReader reader, AutoFilter autoFilter, int columnIndex, bool hiddenButton, bool showButton)
    {
        FilterColumn filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
        DynamicFilter dynamicFilter = new DynamicFilter(filterColumn);
        filterColumn.cfcw(FilterType.DynamicFilter, dynamicFilter);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301357884))
                {
                    // Value and maximum default to 0 when their attributes cannot be read.
                    dynamicFilter.ceyd = EnumStringConverter.ParseDynamicFilter(reader.GetValue());
                }
                else if (name == StringTable.xjd(-301377566))
                {
                    dynamicFilter.Value = reader.ReadValueDouble(0d);
                }
                else if (name == StringTable.xjd(-301142984))
                {
                    dynamicFilter.MaxValue = reader.ReadValueDouble(0d);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return filterColumn;
    }

    private static FilterColumn ReadColorFilter(XmlTokenReader reader, AutoFilter autoFilter, int columnIndex, bool hiddenButton, bool showButton)
    {
        FilterColumn filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
        ColorFilter colorFilter = new ColorFilter(filterColumn);
        filterColumn.cfcw(FilterType.ColorFilter, colorFilter);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301142045))
                {
                    // Filtering by fill color defaults to true when the attribute cannot be read.
                    colorFilter.FilterByFillColor = reader.ReadValueBool(true);
                }
                else if (name == StringTable.xjd(-301121054))
                {
                    colorFilter.ccut(reader.ReadValueInt(-1));
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        // After the attributes, ccut is called again with autoFilter.cbgx().cixw, an overload that
        // takes that object.
        colorFilter.ccut(autoFilter.cbgx().cixw);
        return filterColumn;
    }

    private static FilterColumn ReadTop10Filter(XmlTokenReader reader, AutoFilter autoFilter, int columnIndex, bool hiddenButton, bool showButton)
    {
        FilterColumn filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
        Top10Filter top10Filter = new Top10Filter(filterColumn);
        filterColumn.cfcw(FilterType.Top10, top10Filter);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301364578))
                {
                    top10Filter.cijh = reader.ReadValueBool(true);
                }
                else if (name == StringTable.xjd(-301252847))
                {
                    top10Filter.ciji = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301377566))
                {
                    // The count defaults to 10 when its attribute cannot be read.
                    top10Filter.cijj = reader.ReadValueInt(10);
                }
                else if (name == StringTable.xjd(-301142156))
                {
                    top10Filter.cijk = reader.ReadValueDouble(0d);
                }
            }
            reader.MoveToContent();
        }
        reader.SkipElementContent();
        return filterColumn;
    }

    private static FilterColumn ReadIconFilter(XmlTokenReader reader, AutoFilter autoFilter, int columnIndex, bool hiddenButton, bool showButton)
    {
        FilterColumn filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
        IconFilter iconFilter = new IconFilter(filterColumn);
        filterColumn.cfcw(FilterType.IconFilter, iconFilter);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301109079))
                {
                    iconFilter.IconSetType = EnumStringConverter.TextToIconSet(reader.GetValue());
                }
                else if (name == StringTable.xjd(-301142072))
                {
                    iconFilter.IconId = reader.ReadValueInt(-1);
                }
            }
            reader.MoveToContent();
        }
        reader.SkipElementContent();
        return filterColumn;
    }

    /// <summary>
    /// Reads one filter column: column 0, no hidden button and shown button are the defaults. An
    /// empty element adds a column with FilterType.None; otherwise the last recognised filter child
    /// decides the column, and no column is added when there is none.
    /// </summary>
    private static void ReadFilterColumn(XmlTokenReader reader, AutoFilter autoFilter, FilterCategory category)
    {
        int columnIndex = 0;
        bool hiddenButton = false;
        bool showButton = true;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301142263))
                {
                    showButton = reader.ReadValueBool(true);
                }
                else if (name == StringTable.xjd(-301142236))
                {
                    hiddenButton = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142232))
                {
                    columnIndex = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }
        FilterColumn filterColumn = null;
        if (reader.IsEmptyElement())
        {
            filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
            filterColumn.cfcw(FilterType.None, null);
            autoFilter.cbgt.cfdb(filterColumn);
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301142152))
            {
                filterColumn = ReadTop10Filter(reader, autoFilter, columnIndex, hiddenButton, showButton);
            }
            else if (name == StringTable.xjd(-301142892))
            {
                filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
                CustomFilterCollection customFilters = new CustomFilterCollection(filterColumn);
                filterColumn.cfcw(FilterType.CustomFilters, customFilters);
                ReadCustomFilters(reader, customFilters, filterColumn, category);
            }
            else if (name == StringTable.xjd(-301120881))
            {
                filterColumn = new FilterColumn(autoFilter.cbgt, columnIndex, hiddenButton, showButton);
                FilterValueCollection filterValues = new FilterValueCollection(filterColumn);
                filterColumn.cfcw(FilterType.MultipleFilters, filterValues);
                ReadFilters(reader, filterValues);
            }
            else if (name == StringTable.xjd(-301142828))
            {
                filterColumn = ReadDynamicFilter(reader, autoFilter, columnIndex, hiddenButton, showButton);
            }
            else if (name == StringTable.xjd(-301142874))
            {
                filterColumn = ReadColorFilter(reader, autoFilter, columnIndex, hiddenButton, showButton);
            }
            else if (name == StringTable.xjd(-301142997))
            {
                filterColumn = ReadIconFilter(reader, autoFilter, columnIndex, hiddenButton, showButton);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        if (filterColumn != null)
        {
            autoFilter.cbgt.cfdb(filterColumn);
        }
    }

    /// <summary>
    /// Reads the value list of a multiple-values filter: attributes set two collection properties,
    /// then plain value children and date-group children are added in document order.
    /// </summary>
    private static void ReadFilters(XmlTokenReader reader, FilterValueCollection filterValues)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301254961))
                {
                    filterValues.cfdg = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301142172))
                {
                    filterValues.cfdh = reader.ReadValueString();
                }
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string element = reader.GetQualifiedName();
            if (element == StringTable.xjd(-301333727))
            {
                // The value attribute is added as is, null included when the attribute is absent.
                filterValues.cfdj(reader.GetAttributeValue(StringTable.xjd(-301377566), null));
                reader.SkipElementContent();
            }
            else if (element == StringTable.xjd(-301142199))
            {
                DateTimeGroupItem groupItem = new DateTimeGroupItem();
                filterValues.cfdi(groupItem);
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        string name = reader.GetQualifiedName();
                        if (name == StringTable.xjd(-301142851))
                        {
                            groupItem.DateTimeGroupingType = EnumStringConverter.ParseDateTimeGrouping(reader.GetValue());
                        }
                        else if (name == StringTable.xjd(-301304929))
                        {
                            // Year defaults to 1900 and the other date parts to 0 when their
                            // attributes cannot be read.
                            groupItem.Year = reader.ReadValueInt(1900);
                        }
                        else if (name == StringTable.xjd(-301305225))
                        {
                            groupItem.Month = reader.ReadValueInt(0);
                        }
                        else if (name == StringTable.xjd(-301452498))
                        {
                            groupItem.Day = reader.ReadValueInt(0);
                        }
                        else if (name == StringTable.xjd(-301320087))
                        {
                            groupItem.Hour = reader.ReadValueInt(0);
                        }
                        else if (name == StringTable.xjd(-301320090))
                        {
                            groupItem.Minute = reader.ReadValueInt(0);
                        }
                        else if (name == StringTable.xjd(-301320111))
                        {
                            groupItem.Second = reader.ReadValueInt(0);
                        }
                    }
                    reader.ResetToRoot();
                }
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads custom filter criteria. Each criterion's value chooses its kind: text that is empty
    /// after trimming gives BlankValue; for operators other than Equal and NotEqual, text accepted
    /// by DoubleFormatter.stu gives NumericValue; anything else stays a string.
    /// </summary>
    private static void ReadCustomFilters(XmlTokenReader reader, CustomFilterCollection customFilters, FilterColumn filterColumn, FilterCategory category)
    {
        customFilters.cdba = reader.GetAttributeBool(StringTable.xjd(-301142792), string.Empty, false);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301142794))
            {
                string operatorText = reader.GetAttributeValue(StringTable.xjd(-301142821), null);
                string value = reader.GetAttributeValue(StringTable.xjd(-301377566), null);
                string trimmed = value == null ? string.Empty : value.Trim();
                CustomFilter customFilter = new CustomFilter(filterColumn);
                customFilters.cdbc(customFilter);
                FilterOperatorType filterOperator = EnumStringConverter.ParseFilterOperator(operatorText);
                // For example, a value of two spaces becomes blank, a greater-than on 10 becomes
                // numeric, and an equality on 10 keeps the string 10.
                if (trimmed == string.Empty)
                {
                    customFilter.cdaw(filterOperator, BlankValue, null);
                }
                else if (filterOperator != FilterOperatorType.Equal && filterOperator != FilterOperatorType.NotEqual && DoubleFormatter.stu(value))
                {
                    customFilter.cdaw(filterOperator, NumericValue, EnumStringConverter.adbd(value));
                }
                else
                {
                    customFilter.cdaw(filterOperator, StringValue, value);
                }
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Honours the Drawing filter; only the drawing's identifier is kept in sheetContext.mah for
    /// later resolution.
    /// </summary>
    private void ReadDrawing(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.Drawing) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        sheetContext.mah = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Keeps only the identifier in sheetContext.mag, without any filter check.
    /// </summary>
    private void ReadLegacyDrawingHeaderFooter(XmlTokenReader reader)
    {
        sheetContext.mag = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Reads sheet properties. The code name must be unique in loadContext.Lookup: a taken name
    /// gets the digit 1 appended until free, so Data with Data and Data1 taken becomes Data11.
    /// Empty values are ignored.
    /// </summary>
    private void ReadSheetProperties(XmlTokenReader reader)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301121688))
                {
                    if (reader.IsValueEmpty())
                    {
                        continue;
                    }
                    string codeName = reader.ReadValueString();
                    while (loadContext.Lookup[codeName] != null)
                    {
                        codeName += 1.ToString();
                    }
                    loadContext.Lookup.Add(codeName, codeName);
                    Sheet.cizb = codeName;
                }
                else if (name == StringTable.xjd(-301121703))
                {
                    Sheet.ciyj.oqi = reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301143014))
                {
                    Sheet.TransitionEvaluation = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301143033))
                {
                    Sheet.TransitionEntry = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301121719))
            {
                // Inverted like the custom-view flag: an attribute read as true makes
                // IsPercentScale false.
                Sheet.cjaf().IsPercentScale = !reader.GetAttributeBool(StringTable.xjd(-301123529), null, false);
                reader.SkipElementContent();
            }
            else if (name == StringTable.xjd(-301122369))
            {
                Sheet.ciza = StylesReader.ReadColor(reader);
            }
            else if (name == StringTable.xjd(-301142935))
            {
                ReadOutlineProperties(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the two outline flags into Sheet.ciyz; each defaults to true when its value cannot be
    /// read.
    /// </summary>
    [BoolFlag(true)]
    private void ReadOutlineProperties(XmlTokenReader reader)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301142951))
                {
                    Sheet.ciyz.cgcn = reader.ReadValueBool(true);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301142962))
                {
                    Sheet.ciyz.cgco = reader.ReadValueBool(true);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Converts a character-count width into the default column width. A value within 0.0001 of
    /// zero sets width 0. Otherwise width times cjdv gives pixels; a base width adds 10 pixels,
    /// plus 2 more for one particular default font at size 10. With width 8 and cjdv 7: 56 pixels,
    /// or 66 as a base width.
    /// </summary>
    private void SetDefaultColumnWidth(double width, bool isBaseWidth)
    {
        if (Math.Abs(width) < 0.0001)
        {
            cells.Columns.ccvz(0d);
            return;
        }
        int charWidth = loadContext.SourceWorkbook.Worksheets.cjdv;
        double pixels = width * charWidth;
        if (isBaseWidth)
        {
            pixels += 10d;
            Font font = loadContext.SourceWorkbook.DefaultStyle.Font;
            if (font.Name == StringTable.xjd(-301191288) && font.DoubleSize == 10d)
            {
                pixels += 2d;
            }
        }
        cells.Columns.ccvz(ColumnWidthConverter.DisplayToWidthUnits(pixels, loadContext.SourceWorkbook.Worksheets));
    }

    /// <summary>
    /// Honours the SheetSettings filter; attributes are collected first and the row-height rules
    /// are applied after the element is skipped, because they depend on several attributes
    /// together.
    /// </summary>
    private void ReadSheetFormatProperties(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        bool customHeight = false;
        double defaultRowHeight = -1d;
        bool widthSet = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301145749))
                {
                    double width = reader.ReadValueDouble(0d);
                    // A width of 0 also reaches SetDefaultColumnWidth and sets width 0, while a
                    // base width of 0 is ignored.
                    SetDefaultColumnWidth(width, false);
                    widthSet = true;
                }
                else if (name == StringTable.xjd(-301144327))
                {
                    cells.cbna((byte)reader.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301144349))
                {
                    cells.cbnb((byte)reader.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301191171))
                {
                    double baseWidth = reader.ReadValueDouble(0d);
                    if (baseWidth != 0d)
                    {
                        SetDefaultColumnWidth(baseWidth, true);
                        widthSet = true;
                    }
                }
                else if (name == StringTable.xjd(-301144411))
                {
                    customHeight = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301145763))
                {
                    defaultRowHeight = reader.ReadValueDouble(-1d);
                }
                else if (name == StringTable.xjd(-301144438))
                {
                    cells.IsDefaultRowHidden = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        // Heights are stored as twenty times the value read, truncated: 15 becomes 300. With a
        // custom height any read value is stored; otherwise a value of 0 is stored only when rows
        // are hidden by default.
        if (customHeight)
        {
            cells.IsDefaultRowHeightMatched = false;
            if (defaultRowHeight != -1d)
            {
                cells.cbnb((int)(defaultRowHeight * 20d));
            }
        }
        else
        {
            if (defaultRowHeight != -1d && (defaultRowHeight != 0d || cells.IsDefaultRowHidden))
            {
                cells.cbnb((int)(defaultRowHeight * 20d));
            }
            cells.IsDefaultRowHeightMatched = true;
        }
        // Without either width attribute cells.Columns.ccvu is cleared.
        if (!widthSet)
        {
            cells.Columns.ccvu = false;
        }
    }

    /// <summary>
    /// Honours the Drawing filter; only the identifier is kept in sheetContext.maf.
    /// </summary>
    [BoolFlag(true)]
    private void ReadLegacyDrawing(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.Drawing) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        sheetContext.maf = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Honours the Hyperlinks filter and reads each matching child as one hyperlink.
    /// </summary>
    private void ReadHyperlinks(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.Hyperlinks) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301144575))
            {
                ReadHyperlink(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one hyperlink. A missing attribute list or reference throws CellsException with
    /// InvalidData. An identifier found in sheetContext.mae supplies the target path; when a
    /// location attribute is present too, they are joined with a table separator.
    /// </summary>
    [BoolFlag(true)]
    private void ReadHyperlink(XmlTokenReader reader)
    {
        if (!reader.HasAttributes())
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301191198));
        }
        string reference = null;
        string relationId = null;
        string address = null;
        string display = null;
        string screenTip = null;
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301281865))
            {
                reference = reader.GetValue();
            }
            else if (name == StringTable.xjd(-301379500))
            {
                relationId = reader.ReadValueString();
            }
            else if (name == StringTable.xjd(-301114563))
            {
                address = reader.ReadValueString();
            }
            else if (name == StringTable.xjd(-301255878))
            {
                display = reader.ReadValueString();
            }
            else if (name == StringTable.xjd(-301107112))
            {
                screenTip = reader.ReadValueString();
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        if (reference == null)
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301191198));
        }
        CellArea area = (CellArea)CellArea.cbll(reference, true);
        if (relationId != null)
        {
            Hashtable relations = sheetContext.mae;
            if (relations != null && relations.ContainsKey(relationId))
            {
                string target = FormulaParser5.ltq(((FilePathInfo)relations[relationId]).resolvedPath);
                if (address == null)
                {
                    address = target;
                }
                else
                {
                    address = target + StringTable.xjd(-301351107) + address;
                }
            }
        }
        // Spans come from the area: a reference covering rows 0..2 and columns 0..1 gives 3 rows
        // and 2 columns.
        int index = Sheet.ciyd.cfqb(area.StartRow, area.StartColumn, area.EndRow - area.StartRow + 1, area.EndColumn - area.StartColumn + 1, address, false, DefaultHyperlinkFormat);
        Hyperlink hyperlink = Sheet.ciyd[index];
        if (display != null)
        {
            hyperlink.cfpx(display);
        }
        if (screenTip != null)
        {
            hyperlink.ScreenTip = screenTip;
        }
    }

    /// <summary>
    /// Honours the DataValidation filter; isExtension is passed down to decide how formulas are
    /// nested.
    /// </summary>
    internal void ReadDataValidations(XmlTokenReader reader, bool isExtension)
    {
        if ((filterOptions & LoadDataFilterOptions.DataValidation) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301142619))
            {
                ReadDataValidation(reader, null, isExtension);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Has two roles. With validation null it creates and registers a new Validation, reads its
    /// attributes and children, compiles the formulas and returns null. With an existing
    /// validation, used for an alternate-content branch, it only reads children and returns the
    /// first formula text.
    /// </summary>
    private string ReadDataValidation(XmlTokenReader reader, Validation validation, bool isExtension)
    {
        bool isNew = false;
        if (validation == null)
        {
            isNew = true;
            validation = new Validation(Sheet.ciyw);
            // Defaults are set before the attributes: no blank ignoring, no input or error
            // message, operator Between.
            validation.cilq = true;
            Sheet.ciyw.cimt(validation);
            validation.IgnoreBlank = false;
            validation.ShowInput = false;
            validation.ShowError = false;
            validation.Operator = OperatorType.Between;
            if (reader.HasAttributes())
            {
                bool hideDropDown = false;
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.xjd(-301142648))
                    {
                        validation.AlertStyle = EnumStringConverter.ParseValidationAlert(reader.GetValue());
                    }
                    else if (name == StringTable.xjd(-301357884))
                    {
                        validation.Type = EnumStringConverter.adbu(reader.GetValue());
                    }
                    else if (name == StringTable.xjd(-301142529))
                    {
                        validation.IgnoreBlank = reader.ReadValueBool(true);
                    }
                    else if (name == StringTable.xjd(-301142573))
                    {
                        validation.ShowInput = reader.ReadValueBool(true);
                    }
                    else if (name == StringTable.xjd(-301142588))
                    {
                        validation.ShowError = reader.ReadValueBool(true);
                    }
                    else if (name == StringTable.xjd(-301142739))
                    {
                        validation.InputTitle = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301401530))
                    {
                        validation.InputMessage = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301142765))
                    {
                        validation.ErrorTitle = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301353674))
                    {
                        validation.ErrorMessage = reader.ReadValueString();
                    }
                    else if (name == StringTable.xjd(-301142782))
                    {
                        validation.cimk(EnumStringConverter.ParseLineStyleCode(reader.GetValue()));
                    }
                    else if (name == StringTable.xjd(-301115696))
                    {
                        AddCellAreasTo(reader.GetValue(), (CellAreaList)validation.cils);
                    }
                    else if (name == StringTable.xjd(-301142821))
                    {
                        if (!reader.IsValueEmpty())
                        {
                            validation.Operator = EnumStringConverter.adbv(reader.GetValue());
                        }
                    }
                    else if (name == StringTable.xjd(-301142546))
                    {
                        hideDropDown = reader.ReadValueBool(true);
                    }
                }
                reader.ResetToRoot();
                // The drop-down flag is applied after all attributes; a true value switches
                // InCellDropDown off.
                if (hideDropDown)
                {
                    validation.InCellDropDown = false;
                }
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        string formula1 = null;
        string formula2 = null;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetNodeType() == WhitespaceNode)
            {
                reader.Read();
                continue;
            }
            reader.MoveToContent();
            if (reader.GetNodeType() != ElementNode)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301145469))
            {
                formula1 = ReadValidationFormula(reader, validation, isExtension);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301145348))
            {
                formula2 = ReadValidationFormula(reader, validation, isExtension);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301115696))
            {
                string areas = reader.ReadElementText();
                if (!string.IsNullOrEmpty(areas))
                {
                    AddCellAreasTo(areas, (CellAreaList)validation.cils);
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301191230))
            {
                // Builds formula1 from a list text: commas outside quotes become '\0' separators
                // and quoted runs are copied without their quotes, so Yes,No gives Yes\0No while a
                // quoted Yes,No keeps its comma.
                string listText = reader.ReadElementText();
                StringBuilder builder = new StringBuilder();
                char[] chars = listText.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (chars[i] == ',')
                    {
                        builder.Append('\0');
                    }
                    else if (chars[i] == '"')
                    {
                        i++;
                        for (; i < chars.Length; i++)
                        {
                            if (chars[i] == '"')
                            {
                                break;
                            }
                            builder.Append(chars[i]);
                        }
                    }
                    else
                    {
                        builder.Append(chars[i]);
                    }
                }
                formula1 = builder.ToString();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139616))
            {
                reader.Read();
                while (DocumentHelpers.AdvanceToStart(reader))
                {
                    if (reader.GetQualifiedName() == StringTable.xjd(-301139639))
                    {
                        formula1 = ReadDataValidation(reader, validation, isExtension);
                    }
                    else
                    {
                        reader.SkipElementContent();
                    }
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Only a new validation compiles formulas, creating and binding the shared formula writer
        // on first use.
        if (isNew)
        {
            if (loadContext.drawingWriter == null)
            {
                loadContext.InitializeDrawingWriter();
                loadContext.drawingWriter.adry(Sheet);
            }
            validation.cimk(formula1, formula2, loadContext.drawingWriter);
            return null;
        }
        return formula1;
    }

    /// <summary>
    /// Returns the formula text, prefixed with a table string when it does not start with '='. In
    /// extension form the text sits in a nested child element rather than in the element itself;
    /// empty text is returned unchanged.
    /// </summary>
    private string ReadValidationFormula(XmlTokenReader reader, Validation validation, bool isExtension)
    {
        string result = null;
        if (!isExtension)
        {
            result = reader.ReadElementText();
            if (!string.IsNullOrEmpty(result) && result[0] != '=')
            {
                result = StringTable.xjd(-301352423) + result;
            }
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301285976))
                {
                    result = reader.ReadElementText();
                    if (!string.IsNullOrEmpty(result) && result[0] != '=')
                    {
                        result = StringTable.xjd(-301352423) + result;
                    }
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Splits area text on single spaces and adds each token's parsed area; empty tokens from
    /// doubled spaces and tokens starting with '#' are skipped. The parse result is added even when
    /// it is null.
    /// </summary>
    private void AddCellAreas(string ranges, ArrayList areaList)
    {
        foreach (string range in ranges.Split(' '))
        {
            string trimmed = range.Trim();
            if (trimmed.Length > 0 && trimmed[0] != '#')
            {
                areaList.Add(CellArea.cbll(trimmed, true));
            }
        }
    }

    /// <summary>
    /// Same splitting as AddCellAreas, but null parse results are dropped before adding to the
    /// CellAreaList.
    /// </summary>
    internal static void AddCellAreasTo(string ranges, CellAreaList areaList)
    {
        foreach (string range in ranges.Split(' '))
        {
            string trimmed = range.Trim();
            if (trimmed.Length > 0 && trimmed[0] != '#')
            {
                object area = CellArea.cbll(trimmed, true);
                if (area != null)
                {
                    areaList.bzlb((CellArea)area);
                }
            }
        }
    }

    /// <summary>
    /// Reads break children into the given horizontal (row breaks) or vertical collections. When
    /// neither end attribute is present the plain overload is used; otherwise a missing start
    /// becomes 0 and a missing or too large end becomes the last index.
    /// </summary>
    private void ReadPageBreaks(XmlTokenReader reader, bool isRow, HorizontalPageBreakCollection horizontalBreaks, VerticalPageBreakCollection verticalBreaks)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301121615))
            {
                int[] pageBreak = ReadBreak(reader, isRow ? 1048575 : 16383);
                if (pageBreak != null)
                {
                    if (isRow)
                    {
                        int row = pageBreak[0];
                        int startColumn = pageBreak[1];
                        int endColumn = pageBreak[2];
                        if (startColumn != -1 || endColumn != -1)
                        {
                            if (startColumn == -1)
                            {
                                startColumn = 0;
                            }
                            // For example, a row break with only a start of 2 spans columns
                            // 2..16383.
                            if (endColumn == -1 || endColumn > 16383)
                            {
                                endColumn = 16383;
                            }
                            horizontalBreaks.cflc(row, startColumn, endColumn);
                        }
                        else
                        {
                            horizontalBreaks.cflc(row, 0);
                        }
                    }
                    else
                    {
                        int column = pageBreak[0];
                        int startRow = pageBreak[1];
                        int endRow = pageBreak[2];
                        if (startRow != -1 || endRow != -1)
                        {
                            if (startRow == -1)
                            {
                                startRow = 0;
                            }
                            if (endRow == -1 || endRow > 1048575)
                            {
                                endRow = 1048575;
                            }
                            verticalBreaks.cipx(startRow, endRow, column);
                        }
                        else
                        {
                            verticalBreaks.cipx(0, column);
                        }
                    }
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Returns index, start and end, each -1 when its attribute is missing. An index above maxValue
    /// is dropped, and a break without an index gives null, so an index of 20000 against a maximum
    /// of 16383 makes the caller ignore the break.
    /// </summary>
    [BoolFlag(true)]
    private int[] ReadBreak(XmlTokenReader reader, int maxValue)
    {
        if (!reader.HasAttributes())
        {
            return null;
        }
        int[] result = new int[] { -1, -1, -1 };
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301379500))
            {
                double index = reader.ReadValueDouble(0d);
                if (index <= maxValue)
                {
                    result[0] = (int)index;
                }
            }
            else if (name == StringTable.xjd(-301377636))
            {
                result[1] = reader.ReadValueInt(0);
            }
            else if (name == StringTable.xjd(-301377626))
            {
                result[2] = reader.ReadValueInt(0);
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        if (result[0] == -1)
        {
            return null;
        }
        return result;
    }

    /// <summary>
    /// Reads the four header/footer flags, then each of six text children, split into left, centre
    /// and right sections; sections left null by SplitHeaderFooter do not overwrite existing
    /// values.
    /// </summary>
    [BoolFlag(true)]
    private void ReadHeaderFooter(XmlTokenReader reader, PageSetup pageSetup)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301121869))
                {
                    pageSetup.IsHFDiffOddEven = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301121884))
                {
                    pageSetup.IsHFDiffFirst = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301121905))
                {
                    pageSetup.IsHFScaleWithDoc = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301121796))
                {
                    pageSetup.IsHFAlignMargins = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301121819))
            {
                string[] sections = SplitHeaderFooter(reader.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (sections[i] != null)
                    {
                        pageSetup.SetHeader(i, sections[i]);
                    }
                }
            }
            else if (name == StringTable.xjd(-301121835))
            {
                string[] sections = SplitHeaderFooter(reader.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (sections[i] != null)
                    {
                        pageSetup.SetFooter(i, sections[i]);
                    }
                }
            }
            else if (name == StringTable.xjd(-301121851))
            {
                string[] sections = SplitHeaderFooter(reader.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (sections[i] != null)
                    {
                        pageSetup.SetEvenHeader(i, sections[i]);
                    }
                }
            }
            else if (name == StringTable.xjd(-301121996))
            {
                string[] sections = SplitHeaderFooter(reader.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (sections[i] != null)
                    {
                        pageSetup.SetEvenFooter(i, sections[i]);
                    }
                }
            }
            else if (name == StringTable.xjd(-301122021))
            {
                string[] sections = SplitHeaderFooter(reader.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (sections[i] != null)
                    {
                        pageSetup.SetFirstPageHeader(i, sections[i]);
                    }
                }
            }
            else if (name == StringTable.xjd(-301122039))
            {
                string[] sections = SplitHeaderFooter(reader.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (sections[i] != null)
                    {
                        pageSetup.SetFirstPageFooter(i, sections[i]);
                    }
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Splits header/footer text at section codes into left (0), centre (1) and right (2). Text
    /// before any code belongs to the centre, and a doubled ampersand is stepped over. For example,
    /// &amp;LLeft&amp;CCenter&amp;RRight gives Left, Center and Right, and plain Page gives only
    /// centre text.
    /// </summary>
    private static string[] SplitHeaderFooter(string text)
    {
        string[] sections = new string[3];
        int section = 1;
        int start = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != '&' || i + 1 >= text.Length)
            {
                continue;
            }
            char code = text[i + 1];
            int nextSection;
            switch (code)
            {
                case 'L':
                case 'l':
                    nextSection = 0;
                    break;
                case 'C':
                case 'c':
                    nextSection = 1;
                    break;
                case 'R':
                case 'r':
                    nextSection = 2;
                    break;
                case '&':
                    i++;
                    continue;
                default:
                    continue;
            }
            // Empty runs between codes leave the section null rather than setting an empty string.
            if (i - start > 0)
            {
                sections[section] = text.Substring(start, i - start);
            }
            section = nextSection;
            start = i + 2;
        }
        if (start < text.Length)
        {
            sections[section] = text.Substring(start);
        }
        return sections;
    }

    /// <summary>
    /// Reads page setup into either the sheet's setup or a custom view's. Without attributes
    /// nothing changes; with them, paper size is first reset to letter so a missing paper attribute
    /// does not keep an earlier value.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPageSetup(XmlTokenReader reader, PageSetup pageSetup, AutoFilterEntry sortState)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        pageSetup.PaperSize = PaperSizeType.PaperLetter;
        bool useFirstPageNumber = false;
        int firstPageNumber = -1;
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301379500))
            {
                // The identifier goes to the custom view when one is given, otherwise to
                // sheetContext.maj.
                if (sortState != null)
                {
                    sortState.avfr = reader.ReadValueString();
                }
                else
                {
                    sheetContext.maj = reader.ReadValueString();
                }
            }
            else if (name == StringTable.xjd(-301122772))
            {
                pageSetup.BlackAndWhite = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301123303))
            {
                pageSetup.PrintComments = EnumStringConverter.adbr(reader.GetValue());
            }
            else if (name == StringTable.xjd(-301122800))
            {
                pageSetup.PrintDraft = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301123314))
            {
                pageSetup.PrintErrors = EnumStringConverter.adbs(reader.GetValue());
            }
            else if (name == StringTable.xjd(-301122619))
            {
                useFirstPageNumber = reader.ReadValueBool(true);
            }
            else if (name == StringTable.xjd(-301122605))
            {
                firstPageNumber = reader.ReadValueInt(-1);
            }
            else if (name == StringTable.xjd(-301123207))
            {
                pageSetup.cgeg(reader.ReadValueInt(0));
            }
            else if (name == StringTable.xjd(-301123217))
            {
                pageSetup.cgeh(reader.ReadValueInt(0));
            }
            else if (name == StringTable.xjd(-301122804) || name == StringTable.xjd(-301122704))
            {
                int quality = reader.ReadValueInt(300);
                // Print quality is accepted only strictly between 0 and 100000; other values keep
                // the previous quality.
                if (quality > 0 && quality < 100000)
                {
                    pageSetup.PrintQuality = quality;
                }
            }
            else if (name == StringTable.xjd(-301237488))
            {
                pageSetup.Orientation = EnumStringConverter.adbq(reader.GetValue());
            }
            else if (name == StringTable.xjd(-301123234))
            {
                pageSetup.Order = EnumStringConverter.adbt(reader.GetValue());
            }
            else if (name == StringTable.xjd(-301122589))
            {
                int paperSize = reader.ReadValueInt(-1);
                if (paperSize >= 0)
                {
                    pageSetup.PaperSize = (PaperSizeType)paperSize;
                }
            }
            else if (name == StringTable.xjd(-301122714))
            {
                pageSetup.PrintCopies = reader.ReadValueInt(1);
            }
            else if (name == StringTable.xjd(-301305047))
            {
                int zoom = reader.ReadValueInt(100);
                // Zoom is applied only within 10..400, and cges(false) is called when the setup
                // was in percent-scale mode.
                if (zoom >= 10 && zoom <= 400)
                {
                    pageSetup.cgel(zoom);
                    if (pageSetup.IsPercentScale)
                    {
                        pageSetup.cges(false);
                    }
                }
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        // The first page number is applied only when the flag attribute was true; a missing number
        // then gives 1.
        if (useFirstPageNumber)
        {
            pageSetup.FirstPageNumber = firstPageNumber == -1 ? 1 : firstPageNumber;
        }
    }

    /// <summary>
    /// Reads margins by the first letter of each attribute name. A right margin outside 0..49
    /// becomes 0, and when top plus bottom exceeds 10 both are reset to 0.75, so 6 and 5 become
    /// 0.75 each.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPageMargins(XmlTokenReader reader, PageSetup pageSetup)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        while (reader.MoveToNextAttribute())
        {
            switch (reader.GetQualifiedName()[0])
            {
                case 'l':
                    pageSetup.LeftMarginInch = reader.ReadValueDouble(0d);
                    break;
                case 'r':
                    {
                        double right = reader.ReadValueDouble(0d);
                        if (right < 0d || right > 49d)
                        {
                            right = 0d;
                        }
                        pageSetup.RightMarginInch = right;
                        break;
                    }
                case 't':
                    pageSetup.TopMarginInch = reader.ReadValueDouble(0d);
                    break;
                case 'b':
                    pageSetup.BottomMarginInch = reader.ReadValueDouble(0d);
                    break;
                case 'h':
                    pageSetup.HeaderMarginInch = reader.ReadValueDouble(0d);
                    break;
                case 'f':
                    pageSetup.FooterMarginInch = reader.ReadValueDouble(0d);
                    break;
            }
        }
        if (pageSetup.BottomMarginInch + pageSetup.TopMarginInch > 10d)
        {
            pageSetup.TopMarginInch = 0.75;
            pageSetup.BottomMarginInch = 0.75;
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
    }

    /// <summary>
    /// When the element has attributes, the four print flags are first set to false so only flags
    /// present and true end up set.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPrintOptions(XmlTokenReader reader, PageSetup pageSetup)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        pageSetup.PrintGridlines = false;
        pageSetup.PrintHeadings = false;
        pageSetup.CenterHorizontally = false;
        pageSetup.CenterVertically = false;
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301145390))
            {
                pageSetup.PrintGridlines = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301145406))
            {
                pageSetup.PrintHeadings = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301145549))
            {
                pageSetup.CenterHorizontally = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301145574))
            {
                pageSetup.CenterVertically = reader.ReadValueBool(false);
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
    }

    /// <summary>
    /// Honours the MergedArea filter; each matching child's reference area is added to cells.cbmu.
    /// </summary>
    [BoolFlag(true)]
    private void ReadMergeCells(XmlTokenReader reader)
    {
        if ((filterOptions & LoadDataFilterOptions.MergedArea) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301145956))
            {
                CellArea range = CellArea.cbll(reader.GetAttributeValue(StringTable.xjd(-301281865), null));
                cells.cbmu.auec(range);
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Reads all row elements. The light-cells handler can refuse the whole sheet, and without a
    /// handler the CellData filter can skip it. After the rows, array formulas still pending fill
    /// further rows until none remain, then the store is finalised and maxColumn is published.
    /// </summary>
    private void ReadSheetData(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        if (useLightCells)
        {
            if (!lightCellsHandler.StartSheet(Sheet))
            {
                reader.SkipElementContent();
                return;
            }
        }
        else if ((filterOptions & LoadDataFilterOptions.CellData) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        Workbook workbook = loadContext.SourceWorkbook;
        if (useLightCells)
        {
            // Container capacities are set through cbmz, smaller when light cells are used.
            cells.cbmz(128, 128, 16);
        }
        else
        {
            cells.cbmz(1024, 8192, 64);
        }
        if (loadContext.drawingWriter != null)
        {
            loadContext.drawingWriter.SetRowParseMode();
        }
        rowStore = cells.cbnh();
        rows = cells.Rows;
        // rowStore and rows are fetched after cbmz so the loop writes into the current containers.
        isRowBufferStore = rowStore is RowBuffer;
        rowBuffer = new RowBuffer(1, 32, sharedStrings, cells.cbmg);
        rowState = new BorderStyles();
        // The row cursor is initialised through yyk(0, cells) before the first row element.
        rowState.yyk(0, cells);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301261382))
            {
                if (workbook.cisg.aocx())
                {
                    reader.SkipElementContent();
                    return;
                }
                ReadRow(reader);
                // Advanced after each row so a row element without an index attribute takes the
                // next row; ReadRow lowers it by one when it skips an out-of-order row to cancel
                // this increment.
                rowState.yyf += 1;
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Array areas reaching below the last row element still need members. For an area covering
        // rows 0..2 when only row 0 was present, rows 1 and 2 are filled here and the loop stops
        // once the list is empty.
        if (pendingArrayFormulas.Count > 0)
        {
            while (true)
            {
                FillArrayFormulaRow();
                if (pendingArrayFormulas.Count < 1)
                {
                    break;
                }
                rowState.yyf += 1;
            }
        }
        rowStore.ong(-10, 0, 0, 0);
        cells.cbna();
        cells.cbmz((short)maxColumn);
    }

    /// <summary>
    /// Reads one row element: copies the cursor into rowInfo, applies the row attributes, places
    /// the row in the buffer, reads its cells, fills remaining array-formula columns, and stores
    /// the row through EndRow.
    /// </summary>
    private void ReadRow(XmlTokenReader reader)
    {
        BorderStyles state = rowState;
        BorderStyles row = rowInfo;
        row.yyk(state);
        bool startRowPending = useLightCells;
        bool customFormat = false;
        bool customHeight = false;
        bool hasHeight = false;
        int styleIndex = -1;
        int spanHint = 32;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == null)
                {
                    continue;
                }
                if (name.Length == 1)
                {
                    if (name[0] == 'r')
                    {
                        // The index attribute is one-based, so r=6 means row 5; an unreadable
                        // value gives row 0.
                        int rowIndex = reader.ReadValueInt(1) - 1;
                        // A jump forward first fills the skipped rows that pending array areas
                        // cover. With nothing pending, the cursor jumps straight: from row 2 to
                        // row 5 for r=6.
                        if (rowIndex > row.yyf)
                        {
                            if (pendingArrayFormulas.Count > 0)
                            {
                                while (state.yyf < rowIndex)
                                {
                                    FillArrayFormulaRow();
                                    if (pendingArrayFormulas.Count < 1)
                                    {
                                        break;
                                    }
                                    state.yyf++;
                                }
                            }
                            else
                            {
                                state.yyf = rowIndex;
                            }
                            row.yyf = rowIndex;
                        }
                        else if (rowIndex < row.yyf)
                        {
                            reader.SkipElementContent();
                            state.yyf--;
                            return;
                        }
                        // The handler is asked about the row as soon as its index is known; when
                        // there is no index attribute the question is asked after the attributes
                        // instead.
                        if (startRowPending)
                        {
                            if (!lightCellsHandler.StartRow(row.yyf))
                            {
                                reader.SkipElementContent();
                                return;
                            }
                            startRowPending = false;
                        }
                    }
                    else if (name[0] == 's')
                    {
                        styleIndex = reader.ReadValueInt(0);
                    }
                }
                else if (name == StringTable.xjd(-301191361))
                {
                    customFormat = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301144411))
                {
                    customHeight = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301145913))
                {
                    // The value is truncated to a byte and passed to this yyk overload.
                    row.yyk((byte)reader.ReadValueDouble(0d));
                }
                else if (name == StringTable.xjd(-301145972))
                {
                    // The span text sizes the buffer row: 1:5 7:9 gives 8; a count below 1 falls
                    // back to 32.
                    spanHint = CountSpanCells(reader.GetValue());
                    if (spanHint < 1)
                    {
                        spanHint = 32;
                    }
                }
                else if (name == StringTable.xjd(-301145888))
                {
                    // A height is stored as twenty times the value read, rounded: 15 gives 300 and
                    // values above 409.5 are capped, giving 8190.
                    double height = reader.ReadValueDouble(12d);
                    if (!reader.IsNil())
                    {
                        continue;
                    }
                    if (height > 409.5)
                    {
                        height = 409.5;
                    }
                    row.yyj = (short)(height * 20d + 0.5);
                    hasHeight = true;
                }
                else if (name == StringTable.xjd(-301208464))
                {
                    row.yyl(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301144542))
                {
                    row.yyk(reader.ReadValueBool(false));
                }
            }
            reader.ResetToRoot();
        }
        if (startRowPending && !lightCellsHandler.StartRow(row.yyf))
        {
            reader.SkipElementContent();
            return;
        }
        // A custom-format row takes the mapped style and its flag; a style index that maps to -1
        // leaves both unchanged, and a row without a style index still gets the flag.
        if (customFormat)
        {
            if (styleIndex != -1)
            {
                int mappedStyle = loadContext.GetSheetIndex(styleIndex);
                if (mappedStyle != -1)
                {
                    row.yyi = mappedStyle;
                    row.yyn(true);
                }
            }
            else
            {
                row.yyn(true);
            }
        }
        // With a height attribute the row is marked by yym(!customHeight); without one, only a
        // non-custom row gets yym(true).
        if (hasHeight)
        {
            row.yym(!customHeight);
        }
        else if (!customHeight)
        {
            row.yym(true);
        }
        BeginRow(row, spanHint);
        // When the handler rejects the row, any existing stored row at storedRowIndex is removed
        // and the element skipped.
        if (useLightCells && !lightCellsHandler.ProcessRow(currentRowObject))
        {
            if (storedRowIndex > -1)
            {
                rowStore.RemoveRange(storedRowIndex, 1);
            }
            reader.SkipElementContent();
            return;
        }
        // Resets the running column; each cell element then starts from it.
        cellRecord.bwag(0);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            cellIndex = -1;
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                // Only elements starting with 'c' are cells, and only while the column is within
                // 0..16383.
                if (reader.GetQualifiedName()[0] == 'c' && cellRecord.bwab <= 16383)
                {
                    ReadCell(reader);
                    // The column advances after each cell so the next cell without a reference
                    // takes the following column.
                    cellRecord.bwag(cellRecord.bwab + 1);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        // Columns of pending array areas to the right of the last cell in this row are filled,
        // then formulas that end on or before this row are dropped.
        if (pendingArrayFormulas.Count > 0)
        {
            FillArrayFormulaColumns(cellRecord.bwab, int.MaxValue);
            if (pendingArrayFormulas.Count > 0)
            {
                RemoveFinishedArrayFormulas();
            }
        }
        EndRow(row);
    }

    /// <summary>
    /// Counts cells described by span text of the form a:b c:d, adding b-a+1 per pair: 1:5 7:9
    /// gives 5 + 3 = 8. Non-digit characters other than ':' and space are ignored, and null gives
    /// 0.
    /// </summary>
    private static int CountSpanCells(string spans)
    {
        if (spans == null)
        {
            return 0;
        }
        int total = 0;
        int first = -1;
        int number = 0;
        for (int i = 0; i < spans.Length; i++)
        {
            char c = spans[i];
            switch (c)
            {
                case ':':
                    first = number;
                    number = 0;
                    continue;
                case ' ':
                    total += number - first + 1;
                    number = 0;
                    continue;
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    break;
                default:
                    continue;
            }
            number = number * 10 + c - 48;
        }
        if (number != 0)
        {
            total += number - first + 1;
        }
        return total;
    }

    /// <summary>
    /// Prepares currentRow for row.yyf. When the row is already in rowStore, a buffer row at least
    /// as large as the stored one is created and the stored cells are gathered into it so they
    /// survive; otherwise an empty buffer row sized by the hint is created.
    /// </summary>
    private void BeginRow(BorderStyles row, int hint)
    {
        rowBuffer.InsertAt(-1);
        if (storedRowIndex > -1 && storedRow != null)
        {
            storedRow.Matches(0, 0, row.yyf);
        }
        // The previous index is the search hint; a negative result encodes where the row would be
        // inserted.
        storedRowIndex = rowStore.FindPositionInRange(row.yyf, storedRowIndex);
        if (storedRowIndex > -1)
        {
            storedRow = rowStore.ong(storedRowIndex, true);
            int count = storedRow.GetSize();
            if (count > 0)
            {
                currentRow = rowBuffer.ong(rowBuffer.ong(-1, row, Math.Max(hint, count)), true);
                currentRow.Gather(-1, storedRow, -1, count, 2);
            }
            else
            {
                currentRow = rowBuffer.ong(rowBuffer.ong(-1, row, hint), true);
            }
        }
        else
        {
            currentRow = rowBuffer.ong(rowBuffer.ong(-1, row, hint), true);
        }
        currentRowObject = new Row(cells, rows, currentRow, false);
    }

    /// <summary>
    /// Moves the finished row into rowStore. In light-cells mode an empty row is not stored. A new
    /// row is inserted at the decoded position; storedRowIndex -4 means position 3, and the real
    /// position then becomes the hint for the next row.
    /// </summary>
    private void EndRow(BorderStyles row)
    {
        if (!useLightCells || currentRow.GetSize() > 0)
        {
            if (storedRowIndex < 0)
            {
                storedRowIndex = rowStore.ong(-storedRowIndex - 1, currentRow, 2);
                storedRow = rowStore.ong(storedRowIndex, true);
                return;
            }
            // An existing row gets the new row key; its cells are copied back unless the store is
            // itself a RowBuffer.
            storedRow.SetKey(row, 30);
            if (!isRowBufferStore)
            {
                storedRow.InsertAt(-1);
                storedRow.Gather(-1, currentRow, -1, currentRow.GetSize(), 2);
            }
        }
        else
        {
            storedRow = null;
        }
    }

    /// <summary>
    /// Drops pending formulas whose last row is at or above rowState.yyf; walking backwards keeps
    /// RemoveAt from shifting entries still to be visited.
    /// </summary>
    private void RemoveFinishedArrayFormulas()
    {
        List<ArrayFormulaTarget> list = pendingArrayFormulas;
        int rowIndex = rowState.yyf;
        for (int i = list.Count - 1; i > -1; i--)
        {
            if (list[i].bmva().EndRow <= rowIndex)
            {
                list.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Creates a row that has no row element but lies inside pending array areas, writing a member
    /// formula into every column of every pending area at rowState.yyf. The light-cells handler may
    /// refuse the row; finished formulas are still removed in that case.
    /// </summary>
    private void FillArrayFormulaRow()
    {
        List<ArrayFormulaTarget> list = pendingArrayFormulas;
        int rowIndex = rowState.yyf;
        if (useLightCells)
        {
            if (!lightCellsHandler.StartRow(rowIndex))
            {
                if (list.Count > 0)
                {
                    RemoveFinishedArrayFormulas();
                }
                return;
            }
            BeginRow(rowState, 0);
            if (!lightCellsHandler.ProcessRow(currentRowObject))
            {
                if (storedRowIndex > -1)
                {
                    rowStore.RemoveRange(storedRowIndex, 1);
                }
                if (list.Count > 0)
                {
                    RemoveFinishedArrayFormulas();
                }
                return;
            }
        }
        else
        {
            BeginRow(rowState, 0);
        }
        cellIndex = -1;
        // Walked backwards so RemoveAt(i) does not move entries not yet visited; a formula whose
        // area ends on this row is removed after its columns are filled.
        for (int i = list.Count - 1; i > -1; i--)
        {
            ArrayFormulaTarget formula = list[i];
            CellArea area = formula.bmva();
            int endColumn = area.EndColumn;
            cellRecord.bwag(area.StartColumn);
            while (cellRecord.bwab <= endColumn)
            {
                PrepareCell();
                AddArrayFormulaMember(formula, null);
                cellRecord.bwab++;
            }
            if (area.EndRow <= rowIndex)
            {
                list.RemoveAt(i);
            }
        }
        if (list.Count > 0)
        {
            RemoveFinishedArrayFormulas();
        }
    }

    /// <summary>
    /// Writes member formulas into the columns minColumn..maxColumnIndex of this row that pending
    /// areas cover. For an area over columns 1..3 and a call with 1 and 4, columns 1..3 are filled;
    /// the formula is dropped only when its last column was reached and its last row is this row or
    /// earlier.
    /// </summary>
    private void FillArrayFormulaColumns(int minColumn, int maxColumnIndex)
    {
        List<ArrayFormulaTarget> list = pendingArrayFormulas;
        int rowIndex = rowInfo.yyf;
        for (int i = list.Count - 1; i > -1; i--)
        {
            ArrayFormulaTarget formula = list[i];
            CellArea area = formula.bmva();
            if (area.EndColumn >= minColumn && area.StartColumn <= maxColumnIndex)
            {
                int lastColumn = Math.Min(area.EndColumn, maxColumnIndex);
                cellRecord.bwag(Math.Max(area.StartColumn, minColumn));
                while (cellRecord.bwab <= lastColumn)
                {
                    PrepareCell();
                    AddArrayFormulaMember(formula, null);
                    cellRecord.bwab++;
                }
                if (lastColumn == area.EndColumn && area.EndRow <= rowIndex)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Accessors for sharedStringReader, the reader ReadCell uses for inline strings.
    /// </summary>
    internal SharedStringReader GetFormulaParser()
    {
        return sharedStringReader;
    }

    internal void SetFormulaParser(SharedStringReader reader)
    {
        sharedStringReader = reader;
    }

    /// <summary>
    /// Converts the letters of a cell reference between offset and end (inclusive) into a
    /// zero-based column. Letters accumulate in base 26, '$' is ignored and the first other
    /// character ends the scan, so AB12 gives 28 - 1 = 27. A non-letter at index 0 returns the
    /// running column cellRecord.bwab.
    /// </summary>
    private int ParseColumnIndex(char[] chars, int offset, int end)
    {
        int column = 0;
        for (int i = offset; i <= end; i++)
        {
            // OR-ing with 0x20 maps 'A'..'Z' onto 'a'..'z', so both cases give the same value.
            char c = (char)(chars[i] | 0x20);
            if (c >= 'a' && c <= 'z')
            {
                column = column * 26 + c - 97 + 1;
            }
            else if (c != '$')
            {
                if (i != 0)
                {
                    break;
                }
                return cellRecord.bwab;
            }
        }
        if (column > 0)
        {
            column--;
        }
        return column;
    }

    /// <summary>
    /// String form of the same conversion: $C$5 gives 3 - 1 = 2, and text without letters gives 0.
    /// </summary>
    private int ParseColumnIndex(string text)
    {
        int column = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = (char)(text[i] | 0x20);
            if (c >= 'a' && c <= 'z')
            {
                column = column * 26 + c - 97 + 1;
            }
            else if (c != '$')
            {
                if (i != 0)
                {
                    break;
                }
                return cellRecord.bwab;
            }
        }
        if (column > 0)
        {
            column--;
        }
        return column;
    }

    /// <summary>
    /// Reads one cell element. The attributes fix the column, style, value mode and metadata; an
    /// empty element may still become an array member or a styled blank. Otherwise a slot is
    /// prepared and the formula, inline-string and value children fill it, and the cell is
    /// committed, turned into a member, or removed.
    /// </summary>
    private void ReadCell(XmlTokenReader reader)
    {
        bool startCellPending = useLightCells;
        // Style 15 is the default, matching the column defaults, and the value scratch is cleared
        // for this cell.
        cellRecord.bwac = 15;
        valueState.Reset();
        int cellMetadataIndex = -1;
        CellRichValue richValue = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                ContextState node = reader.GetCurrentNode();
                switch (reader.GetQualifiedName()[0])
                {
                    case 'r':
                        {
                            short column = (short)ParseColumnIndex(node.bgqi, node.bgqj, node.bgqo());
                            // A reference behind the running column keeps the running column when
                            // CellsHelper.cbpb returns null for its text; otherwise the cell is
                            // skipped and the column lowered so ReadRow's increment leaves it
                            // unchanged.
                            if (column < cellRecord.bwab)
                            {
                                if (CellsHelper.cbpb(node.bgqi, node.bgqj, node.bgqo(), false, 1048575, 16383) == null)
                                {
                                    column = cellRecord.bwab;
                                }
                                else
                                {
                                    reader.SkipElementContent();
                                    cellRecord.bwab--;
                                    return;
                                }
                            }
                            // Moving forward first gives pending array areas their members in the
                            // skipped columns.
                            if (column > cellRecord.bwab)
                            {
                                if (pendingArrayFormulas.Count > 0)
                                {
                                    FillArrayFormulaColumns(cellRecord.bwab, column - 1);
                                }
                                cellRecord.bwab = column;
                            }
                            // Columns beyond 16383 are skipped; the running column has already
                            // moved.
                            if (column > 16383)
                            {
                                reader.SkipElementContent();
                                return;
                            }
                            if (startCellPending)
                            {
                                if (!lightCellsHandler.StartCell(column))
                                {
                                    reader.SkipElementContent();
                                    return;
                                }
                                startCellPending = false;
                            }
                            break;
                        }
                    case 's':
                        if (reader.GetQualifiedName().Length == 1)
                        {
                            // Only the single-letter 's' attribute is a style; it is mapped
                            // through GetSheetIndex.
                            cellRecord.bwac = loadContext.GetSheetIndex(node.bgqp(-1));
                        }
                        break;
                    case 't':
                        valueState.Mode = CompatibilityChecker.bcoi(reader.GetCurrentNode());
                        break;
                    case 'p':
                        if (reader.GetQualifiedName().Length == 2 && reader.GetQualifiedName()[1] == 'h')
                        {
                            cellRecord.bwaf = node.bgqp(false);
                        }
                        break;
                    case 'c':
                        if (reader.GetQualifiedName().Length == 2 && reader.GetQualifiedName()[1] == 'm')
                        {
                            // The cell metadata index is used only for array formulas, where a
                            // positive index can mark the array type.
                            cellMetadataIndex = node.bgqp(-1);
                        }
                        break;
                    case 'v':
                        if (reader.GetQualifiedName().Length == 2 && reader.GetQualifiedName()[1] == 'm')
                        {
                            // A value metadata index looks up a rich value; one of kind
                            // InvalidRichValue is discarded.
                            int valueMetadataIndex = node.bgqp(-1);
                            WorksheetCollection worksheets = loadContext.SourceWorkbook.Worksheets;
                            if (worksheets.cjce != null)
                            {
                                richValue = worksheets.cjce.btbr(valueMetadataIndex, worksheets, true);
                                if (richValue != null && richValue.vmg() == InvalidRichValue)
                                {
                                    richValue = null;
                                }
                            }
                        }
                        break;
                }
            }
            reader.ResetToRoot();
        }
        // The handler is asked about the cell even when no reference attribute was present, using
        // the running column.
        if (startCellPending && !lightCellsHandler.StartCell(cellRecord.bwab))
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            // An empty cell inside a pending array area becomes a member formula instead of a
            // blank.
            if (pendingArrayFormulas.Count > 0)
            {
                FormulaCell formula = FindArrayFormulaAtCell();
                if (formula != null)
                {
                    PrepareCell();
                    AddArrayFormulaMember(formula, null);
                    return;
                }
            }
            // Blank cells are stored only when blanks are loaded, the style is valid and differs
            // from the default: the row's style when the row has a custom format, the column's
            // style otherwise. A cell with style 15 in a column left at 15 is not stored.
            if (loadBlankCells && cellRecord.bwac > -1)
            {
                if (rowInfo.yyn())
                {
                    if (cellRecord.bwac != rowInfo.yyi)
                    {
                        PrepareCell();
                        CommitCell();
                    }
                }
                else if (cellRecord.bwac != columnStyles[cellRecord.bwab])
                {
                    PrepareCell();
                    CommitCell();
                }
            }
            return;
        }
        // The slot is prepared before the children so the formula and value readers write into
        // currentCell.
        PrepareCell();
        object sharedMaster = null;
        reader.Read();
        bool alwaysCalculate = false;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            switch (reader.GetQualifiedName()[0])
            {
                case 'f':
                    {
                        if (!loadFormulas)
                        {
                            reader.SkipElementContent();
                            break;
                        }
                        // Formula text is read in text mode, keeping spaces when the element asks
                        // for it; the mode is switched off after the text is read.
                        reader.SetInTextMode(SharedStringReader.HasPreserveSpace(reader));
                        CellKind3 formulaKind = NormalFormula;
                        alwaysCalculate = false;
                        object formulaArea = null;
                        string sharedIndex = null;
                        if (reader.HasAttributes())
                        {
                            while (reader.MoveToNextAttribute())
                            {
                                string name = reader.GetQualifiedName();
                                if (name == StringTable.xjd(-301371552))
                                {
                                    formulaKind = CompatibilityChecker.bcoh(reader.GetCurrentNode());
                                }
                                else if (name == StringTable.xjd(-301408429))
                                {
                                    alwaysCalculate = reader.ReadValueBool(false);
                                }
                                else if (name == StringTable.xjd(-301191380))
                                {
                                    // This attribute's value is read and discarded here.
                                    reader.ReadValueBool(false);
                                }
                                else if (name == StringTable.xjd(-301281865))
                                {
                                    ContextState refNode = reader.GetCurrentNode();
                                    // A missing or empty reference leaves formulaArea null.
                                    if (refNode == null || refNode.bgqq())
                                    {
                                        continue;
                                    }
                                    formulaArea = CellArea.cbll(refNode.bgqi, refNode.bgqj, refNode.bgqk, false);
                                }
                                else if (name == StringTable.xjd(-301411005))
                                {
                                    sharedIndex = reader.ReadValueString();
                                }
                            }
                            reader.ResetToRoot();
                        }
                        if (formulaKind == NormalFormula)
                        {
                            ContextState formulaText = reader.ReadElementNode();
                            reader.SetInTextMode(false);
                            if (!formulaText.bgqq())
                            {
                                // When the formula map is non-empty, text starting with a table
                                // string is a rich-value reference: the key is the text between
                                // the first two double quotes found from offset 13. Quotes at
                                // offsets 20 and 26 give start 21, end 25 and a five-character
                                // key. A rich value from the value metadata is kept.
                                if (loadContext.formulaMap.Count > 0 && formulaText.bgqp(StringTable.xjd(-301191398)))
                                {
                                    if (richValue == null)
                                    {
                                        int start = -1;
                                        int end = -1;
                                        for (int i = 13; i < formulaText.bgqk; i++)
                                        {
                                            if (formulaText.bgqi[i + formulaText.bgqj] == '"')
                                            {
                                                if (start == -1)
                                                {
                                                    start = i + 1;
                                                }
                                                else if (end == -1)
                                                {
                                                    end = i - 1;
                                                    break;
                                                }
                                            }
                                        }
                                        string key = formulaText.bgqv().Substring(start, end - start + 1);
                                        richValue = (CellRichValue)loadContext.formulaMap[key];
                                    }
                                }
                                else if (loadContext.ParseFormulasOnOpen)
                                {
                                    if (loadContext.drawingWriter == null)
                                    {
                                        loadContext.InitializeDrawingWriter();
                                        loadContext.drawingWriter.adry(Sheet);
                                        loadContext.drawingWriter.SetRowParseMode();
                                    }
                                    // The writer is told the current row and column so relative
                                    // references parse against this cell; a leading '=' is
                                    // excluded from the parsed range.
                                    loadContext.drawingWriter.adrq = rowInfo.yyf;
                                    loadContext.drawingWriter.adrr = currentCell.bwab;
                                    byte[] tokens = loadContext.drawingWriter.ParseCharsToBytes(formulaText.bgqi, formulaText.bgqi[formulaText.bgqj] == '=' ? formulaText.bgqj + 1 : formulaText.bgqj, formulaText.bgqj + formulaText.bgqk, false);
                                    if (tokens != null)
                                    {
                                        FormulaCell formulaCell = Cell.cbjy(cells, currentRow, cellIndex, currentCell, tokens);
                                        // Always-calculate, or a structured reference in the text,
                                        // sets avdm(true) on the formula.
                                        if (alwaysCalculate || loadContext.drawingWriter.IsStructuredRef)
                                        {
                                            formulaCell.avdm(true);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without parsing on open, the text is stored in encoded form,
                                    // the cell is marked through avdh(true) and the workbook's
                                    // formula settings receive cfkk(true).
                                    byte[] tokens = FormulaTextHelper.EncodeFormulaBytes(formulaText.bgqv(), false, false, true);
                                    if (tokens != null)
                                    {
                                        FormulaCell formulaCell = Cell.cbjy(cells, currentRow, cellIndex, currentCell, tokens);
                                        formulaCell.avdh(true);
                                        loadContext.SourceWorkbook.Settings.FormulaSettings.cfkk(true);
                                        if (alwaysCalculate)
                                        {
                                            formulaCell.avdm(true);
                                        }
                                    }
                                }
                            }
                            reader.Read();
                            break;
                        }
                        if (formulaKind == ArrayFormulaKind)
                        {
                            // An array formula without a reference area is skipped entirely.
                            if (formulaArea == null)
                            {
                                reader.SkipElementContent();
                                break;
                            }
                            ContextState arrayText = reader.ReadElementNode();
                            reader.SetInTextMode(false);
                            if (!arrayText.bgqq())
                            {
                                CellArea area = (CellArea)formulaArea;
                                if (loadContext.drawingWriter == null)
                                {
                                    loadContext.InitializeDrawingWriter();
                                    loadContext.drawingWriter.adry(Sheet);
                                    loadContext.drawingWriter.SetRowParseMode();
                                }
                                loadContext.drawingWriter.adrq = rowInfo.yyf;
                                loadContext.drawingWriter.adrr = currentCell.bwab;
                                // IsArrayResult is set only for this parse and cleared right after
                                // it.
                                loadContext.drawingWriter.IsArrayResult = true;
                                byte[] tokens = loadContext.drawingWriter.ParseCharsToBytes(arrayText.bgqi, arrayText.bgqi[arrayText.bgqj] == '=' ? arrayText.bgqj + 1 : arrayText.bgqj, arrayText.bgqj + arrayText.bgqk, false);
                                loadContext.drawingWriter.IsArrayResult = false;
                                if (tokens != null)
                                {
                                    ArrayFormula arrayFormula = new ArrayFormula(rowInfo.yyf, currentCell.bwab, area, tokens);
                                    if (alwaysCalculate || loadContext.drawingWriter.IsStructuredRef)
                                    {
                                        arrayFormula.avdm(true);
                                    }
                                    // A positive cell metadata index that metadata.btbr accepts
                                    // sets array type 1; ApplyCellValue raises it to 2 when the
                                    // cached result is a spill error.
                                    if (cellMetadataIndex > 0)
                                    {
                                        TableStyles metadata = loadContext.SourceWorkbook.Worksheets.cjce;
                                        if (metadata != null && metadata.btbr(cellMetadataIndex))
                                        {
                                            arrayFormula.SetArrayType(1);
                                        }
                                    }
                                    // avcy is replaced by a reference request built from the
                                    // anchor's row and column; AddArrayFormulaMember copies this
                                    // avcy into every member.
                                    arrayFormula.avcy = FormulaParser3.BuildRowOrColumnRequest(arrayFormula.avdb, arrayFormula.avdc, false, 1);
                                    arrayFormula.avdk(true);
                                    cells.cbmg.befe((FormulaCell)arrayFormula);
                                    currentCell.bwad = FormulaValue;
                                    currentCell.bwae = arrayFormula;
                                    // Areas for which area.cblm() is false are queued so cells
                                    // inside them become members.
                                    if (!area.cblm())
                                    {
                                        pendingArrayFormulas.Add(arrayFormula);
                                    }
                                }
                            }
                            reader.Read();
                            break;
                        }
                        if (formulaKind == SharedFormulaKind)
                        {
                            ContextState sharedText = reader.ReadElementNode();
                            reader.SetInTextMode(false);
                            // Text and area make this cell a master. When the area does not hold
                            // the anchor as cblo checks it, it is replaced by the area
                            // CellArea.cblm builds from the anchor.
                            if (formulaArea != null && !sharedText.bgqq())
                            {
                                CellArea area = (CellArea)formulaArea;
                                if (loadContext.drawingWriter == null)
                                {
                                    loadContext.InitializeDrawingWriter();
                                    loadContext.drawingWriter.adry(Sheet);
                                    loadContext.drawingWriter.SetRowParseMode();
                                }
                                loadContext.drawingWriter.adrq = rowInfo.yyf;
                                loadContext.drawingWriter.adrr = currentCell.bwab;
                                loadContext.drawingWriter.adrs = true;
                                byte[] tokens = loadContext.drawingWriter.ParseCharsToBytes(sharedText.bgqi, sharedText.bgqi[sharedText.bgqj] == '=' ? sharedText.bgqj + 1 : sharedText.bgqj, sharedText.bgqj + sharedText.bgqk, false);
                                loadContext.drawingWriter.adrs = false;
                                if (tokens != null)
                                {
                                    ArrayFormula sharedFormula = new ArrayFormula(rowInfo.yyf, currentCell.bwab, area, tokens);
                                    if (!area.cblo(sharedFormula.avdb, (int)sharedFormula.avdc))
                                    {
                                        area = CellArea.cblm(sharedFormula.avdb, (int)sharedFormula.avdc);
                                        sharedFormula.bmva(area);
                                    }
                                    if (alwaysCalculate || loadContext.drawingWriter.IsStructuredRef)
                                    {
                                        sharedFormula.avdm(true);
                                    }
                                    sharedFormula.avcy = FormulaParser3.BuildRowOrColumnRequest(sharedFormula.avdb, sharedFormula.avdc, false, 1);
                                    cells.cbmg.befe((FormulaCell)sharedFormula);
                                    currentCell.bwad = FormulaValue;
                                    currentCell.bwae = sharedFormula;
                                    if (sharedIndex != null)
                                    {
                                        // Registered under its shared index so later cells can
                                        // find the master.
                                        sharedFormulas[sharedIndex] = sharedFormula;
                                    }
                                }
                            }
                            else if (sharedIndex != null)
                            {
                                // A formula element with no text or no area refers to an earlier
                                // master by its index; a missing index gives null.
                                sharedMaster = sharedFormulas[sharedIndex];
                            }
                            reader.Read();
                            break;
                        }
                        if (formulaKind == DataTableFormulaKind)
                        {
                            ReadDataTableFormula(reader);
                            break;
                        }
                        reader.SkipElementContent();
                        break;
                    }
                case 'i':
                    if (loadStringCells && sharedStringReader != null && valueState.Mode == InlineStringState)
                    {
                        CellText inlineText = sharedStringReader.ReadSharedString(reader);
                        valueState.Position = 0;
                        valueState.Format = StringValue;
                        valueState.Payload = inlineText;
                        break;
                    }
                    reader.SkipElementContent();
                    break;
                case 'v':
                    ReadCellValue(reader);
                    break;
                default:
                    reader.SkipElementContent();
                    break;
            }
        }
        // A cell referring to a shared master becomes a member; its position goes to master.bmva
        // and no other value handling follows.
        if (sharedMaster != null)
        {
            ArrayFormula master = (ArrayFormula)sharedMaster;
            FormulaCell member = AddArrayFormulaMember(master, richValue);
            if (alwaysCalculate)
            {
                member.avdm(true);
            }
            master.bmva(member.avdb, (int)member.avdc);
            return;
        }
        if (currentCell.bwad == FormulaValue)
        {
            // A formula's cached value is applied first; if commit is refused, the formula is
            // unregistered from the cell store's formula list through befj.
            ApplyCellValue(richValue);
            if (!CommitCell())
            {
                cells.cbmg.befj(((FormulaCell)currentCell.bwae).avcx);
            }
            return;
        }
        bool committed;
        if (currentCell.bwad == StringValue)
        {
            committed = CommitCell();
        }
        else
        {
            // A plain value inside a pending array area becomes a member; its value is applied as
            // the member's cached result.
            if (pendingArrayFormulas.Count > 0)
            {
                FormulaCell formula = FindArrayFormulaAtCell();
                if (formula != null)
                {
                    AddArrayFormulaMember(formula, richValue);
                    return;
                }
            }
            committed = ApplyCellValue(richValue);
            if (committed)
            {
                committed = CommitCell();
            }
            else
            {
                // A value refused by the filter flags leaves no slot behind.
                currentRow.RemoveRange(cellIndex, 1);
            }
        }
        // A string cell that was not committed undoes the Position increment ApplyCellValue made;
        // a text at 0 is instead set to 1 and passed to sharedStrings.Assign with its Extra.
        if (!committed && currentCell.bwad == StringValue)
        {
            CellText text = (CellText)currentCell.bwae;
            if (text.Position == 0)
            {
                text.Position = 1;
                sharedStrings.Assign(text.Extra);
                return;
            }
            text.Position--;
        }
    }

    /// <summary>
    /// Reads a data-table formula from attributes only and stores it as the cell's formula. With no
    /// reference attribute the area is default(CellArea); areas for which cblm() is false are
    /// queued like array formulas.
    /// </summary>
    private void ReadDataTableFormula(XmlTokenReader reader)
    {
        object tableArea = default(CellArea);
        bool deleteFirstInput = false;
        bool deleteSecondInput = false;
        bool isTwoDimensional = false;
        bool isRowInput = false;
        bool alwaysCalculate = false;
        string firstInput = null;
        string secondInput = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301281865))
                {
                    ContextState node = reader.GetCurrentNode();
                    tableArea = CellArea.cbll(node.bgqi, node.bgqj, node.bgqk, true);
                }
                else if (name == StringTable.xjd(-301145601))
                {
                    isRowInput = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301191380))
                {
                    alwaysCalculate = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301191410))
                {
                    deleteFirstInput = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301191301))
                {
                    deleteSecondInput = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301145726))
                {
                    isTwoDimensional = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301145611))
                {
                    firstInput = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301145620))
                {
                    secondInput = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        CellArea area = (CellArea)tableArea;
        AnchoredArea dataTable = new AnchoredArea(rowInfo.yyf, (int)currentCell.bwab, area, cells, isTwoDimensional, isRowInput, firstInput, secondInput, deleteFirstInput, deleteSecondInput);
        dataTable.SetAbsoluteStart(alwaysCalculate);
        currentCell.bwad = FormulaValue;
        currentCell.bwae = dataTable;
        cells.cbmg.befe((FormulaCell)dataTable);
        if (!area.cblm())
        {
            pendingArrayFormulas.Add(dataTable);
        }
    }

    /// <summary>
    /// Finds or creates the slot for the running column in currentRow, using cellIndex as the
    /// search hint: a negative result is decoded into an insertion point (-3 means position 2), an
    /// existing slot is overwritten with cellRecord. currentCell then reads the slot back.
    /// </summary>
    private void PrepareCell()
    {
        cellIndex = currentRow.FindPositionInRange(cellRecord.bwab, cellIndex);
        if (cellIndex < 0)
        {
            cellIndex = currentRow.AppendValue(-cellIndex - 1, cellRecord);
        }
        else
        {
            currentRow.WriteValueAt(cellIndex, cellRecord, 6);
        }
        currentCell = currentRow.ReadValueAt(cellIndex, cellRecord, 6);
    }

    /// <summary>
    /// Writes currentCell back into its slot and offers it to the light-cells handler; a refused
    /// cell is removed and false returned. Accepted cells raise maxColumn, for example from 4 to 7
    /// for a cell in column 7.
    /// </summary>
    private bool CommitCell()
    {
        currentRow.WriteValueAt(cellIndex, currentCell, 6);
        if (useLightCells && !lightCellsHandler.ProcessCell(new Cell(currentRowObject, cellIndex, currentCell, ReferenceEquals(currentCell, cellRecord))))
        {
            currentRow.RemoveRange(cellIndex, 1);
            return false;
        }
        if (currentCell.bwab > maxColumn)
        {
            maxColumn = currentCell.bwab;
        }
        return true;
    }

    /// <summary>
    /// Creates a member formula at the current cell, registers it, applies the cell's cached value,
    /// copies the master's flags and gives it its own copy of the master's avcy tokens.
    /// </summary>
    private FormulaCell AddArrayFormulaMember(FormulaCell master, CellRichValue richValue)
    {
        FormulaCell result = new FormulaCell(rowInfo.yyf, (int)currentCell.bwab);
        currentCell.bwad = FormulaValue;
        currentCell.bwae = result;
        cells.cbmg.befe(result);
        ApplyCellValue(richValue);
        if (master.avdf())
        {
            result.avdk(true);
            if (master.avdl())
            {
                result.avdm(true);
            }
        }
        byte[] masterTokens = master.avcy;
        byte[] copy = new byte[masterTokens.Length];
        Array.Copy(masterTokens, copy, masterTokens.Length);
        result.avcy = copy;
        // With light cells the handler receives the master dressed as this member: position,
        // cached value and a rebuilt request (mode 2 when srt(false) is true, else 1) are set
        // temporarily, the cell is committed, then the member replaces the master in the slot and
        // all master fields are restored.
        if (useLightCells)
        {
            byte[] savedTokens = master.avcy;
            int savedRow = master.avdb;
            short savedColumn = master.avdc;
            ValueKind5 savedKind = master.avcz;
            object savedValue = master.avda;
            master.avdb = result.avdb;
            master.avdc = result.avdc;
            master.avcz = result.avcz;
            master.avda = result.avda;
            if (master.srt(false))
            {
                master.avcy = FormulaParser3.BuildRowOrColumnRequest(result.avdb, result.avdc, false, 2);
            }
            else
            {
                master.avcy = FormulaParser3.BuildRowOrColumnRequest(result.avdb, result.avdc, false, 1);
            }
            currentCell.bwae = master;
            if (CommitCell())
            {
                currentCell.bwae = result;
                currentRow.SetValue(cellIndex, currentCell);
            }
            else
            {
                // A refused member is unregistered again through befj.
                cells.cbmg.befj(result.avcx);
            }
            master.avcy = savedTokens;
            master.avdb = savedRow;
            master.avdc = savedColumn;
            master.avcz = savedKind;
            master.avda = savedValue;
        }
        else
        {
            CommitCell();
        }
        return result;
    }

    /// <summary>
    /// Finds the pending formula whose area covers the running column on rowInfo's row. Scanning
    /// from the end, the first formula whose area ended above this row is removed and null is
    /// returned at once. A match on the area's last column also removes the formula when this is
    /// its last row.
    /// </summary>
    private FormulaCell FindArrayFormulaAtCell()
    {
        List<ArrayFormulaTarget> list = pendingArrayFormulas;
        int rowIndex = rowInfo.yyf;
        for (int i = list.Count - 1; i > -1; i--)
        {
            ArrayFormulaTarget formula = list[i];
            CellArea area = formula.bmva();
            if (area.EndRow < rowIndex)
            {
                list.RemoveAt(i);
                return null;
            }
            if (area.EndColumn == cellRecord.bwab)
            {
                if (area.EndRow == rowIndex)
                {
                    list.RemoveAt(i);
                }
                return formula;
            }
            // Columns before the last column match without removal: for columns 1..3, column 2
            // returns the formula.
            if (area.StartColumn <= cellRecord.bwab && area.EndColumn > cellRecord.bwab)
            {
                return formula;
            }
        }
        return null;
    }

    /// <summary>
    /// A formula cell keeps the kind and value as its cached result; any other cell takes them
    /// directly.
    /// </summary>
    private void SetCellValue(ValueKind5 kind, object value)
    {
        if (currentCell.bwad == FormulaValue)
        {
            FormulaCell formula = (FormulaCell)currentCell.bwae;
            formula.avcz = kind;
            formula.avda = value;
            return;
        }
        currentCell.bwad = kind;
        currentCell.bwae = value;
    }

    /// <summary>
    /// Parses a value element into valueState according to the mode. Position 1 marks an empty
    /// value. Text mode keeps the text, trimmed of XML whitespace unless spaces are preserved;
    /// other modes parse the element node.
    /// </summary>
    private void ReadCellValue(XmlTokenReader reader)
    {
        valueState.Position = 0;
        if (valueState.Mode == FormulaStringState)
        {
            bool preserveSpace = SharedStringReader.HasPreserveSpace(reader);
            string text = reader.ReadElementText(preserveSpace);
            if (!preserveSpace && text.Length > 0)
            {
                text = SharedStringReader.TrimXmlWhitespace(text);
            }
            valueState.Format = StringValue;
            valueState.Payload = text;
            if (string.IsNullOrEmpty(text))
            {
                valueState.Position = 1;
            }
        }
        else
        {
            ContextState node = reader.ReadElementNode();
            if (node.bgqq())
            {
                valueState.Position = 1;
            }
            else
            {
                switch (valueState.Mode)
                {
                    case NumberState:
                        // Three literal texts, matched against table strings, bypass number
                        // parsing: two give a fixed error payload and one gives IntegerValue 2.
                        if (node.bgqo(StringTable.xjd(-301191312)) || node.bgqo(StringTable.xjd(-301191327)))
                        {
                            valueState.Format = ErrorKindValue;
                            valueState.Payload = ValueConverter.ByteToObject((byte)42);
                        }
                        else if (node.bgqo(StringTable.xjd(-301378435)))
                        {
                            valueState.Format = IntegerValue;
                            valueState.Payload = 2;
                        }
                        else
                        {
                            // Other numbers are parsed into cellRecord as scratch, then copied out
                            // of its kind and value slots.
                            node.bgqp(cellRecord);
                            valueState.Format = cellRecord.bwad;
                            valueState.Payload = cellRecord.bwae;
                        }
                        break;
                    case SharedStringState:
                        {
                            int index = node.bgqp(-1);
                            // An index outside the table sets no payload; a null entry sets none
                            // either and is logged when logging is on.
                            if (index < 0 || index >= sharedStrings.Count())
                            {
                                break;
                            }
                            CellText text = sharedStrings.GetItem(index);
                            if (text != null)
                            {
                                valueState.Payload = text;
                                valueState.Format = StringValue;
                            }
                            else if (ExceptionFormatter.ShouldLog())
                            {
                                ExceptionFormatter.LogMessage(StringTable.xjd(-301191329) + NumberFormatter.aped(index) + StringTable.xjd(-301191357) + sheetContext.mac.Name + StringTable.xjd(-301352893) + CellsHelper.CellIndexToName(rowInfo.yyf, cellRecord.bwab));
                            }
                            break;
                        }
                    case DateState:
                        {
                            DateTime dateTime = DateTimeHelper.ParseDateTimeText(node.bgqv());
                            valueState.Format = NumericValue;
                            // Dates become a serial number using the workbook's Date1904 setting.
                            valueState.Payload = CellsHelper.GetDoubleFromDateTime(dateTime, cells.cbnq().cjet().Settings.Date1904);
                            break;
                        }
                    case BooleanState:
                        valueState.Format = BooleanValue;
                        valueState.Payload = node.bgqp(true) ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse;
                        break;
                    case ErrorState:
                        {
                            ErrorValue error = ErrorValue.agsl(node.bgqi, node.bgqj, node.bgqk);
                            if (error == null)
                            {
                                // Error text that ErrorValue.agsl cannot match falls back to
                                // ErrorValue.agrx.
                                error = ErrorValue.agrx;
                            }
                            valueState.Format = ErrorKindValue;
                            valueState.Payload = ValueConverter.ByteToObject(error.agso());
                            break;
                        }
                }
            }
            reader.Read();
        }
        // A text node left after the value element is skipped.
        if (reader.GetNodeType() == TextNode)
        {
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Moves the value read for this cell into currentCell or its formula and returns false when
    /// the cell should not be kept. Order: a rich value (when metadata exists) wins, then an empty
    /// value, then the parsed kind filtered by its load flag. Formula cells keep cached results
    /// whatever the flags say.
    /// </summary>
    private bool ApplyCellValue(CellRichValue richValue)
    {
        if (richValue != null && loadContext.SourceWorkbook.Worksheets.cjce != null)
        {
            if (richValue.vmg() == EntityRichValue || richValue.vmg() == ImageRichValue)
            {
                // Entity and image values record the cell's position in sheetContext.mad.
                sheetContext.mad.bgfz(Cell.cbka(rowInfo.yyf, (int)currentCell.bwab));
            }
            if (currentCell.bwad == FormulaValue)
            {
                FormulaCell formula = (FormulaCell)currentCell.bwae;
                // A spill-error result on an array formula of type 1 raises it to type 2.
                if (richValue.vmg() == ErrorRichValue && richValue.ErrorValue == ErrorCellValueType.Spill && formula.srs())
                {
                    ArrayFormula arrayFormula = (ArrayFormula)formula;
                    if (arrayFormula.GetArrayType() == 1)
                    {
                        arrayFormula.SetArrayType(2);
                    }
                }
                formula.avcz = RichValue;
                formula.avda = richValue;
            }
            else
            {
                currentCell.bwad = RichValue;
                currentCell.bwae = richValue;
            }
            return true;
        }
        // An empty value gives a formula an empty string result only when Position is 1; a
        // text-mode plain cell becomes an empty shared string with Position raised; anything else
        // is kept only when blanks are loaded.
        if (valueState.Position != 0)
        {
            if (currentCell.bwad == FormulaValue)
            {
                if (valueState.Position == 1)
                {
                    FormulaCell formula = (FormulaCell)currentCell.bwae;
                    formula.avcz = StringValue;
                    formula.avda = string.Empty;
                }
                return true;
            }
            if (valueState.Mode == FormulaStringState)
            {
                currentCell.bwad = StringValue;
                CellText emptyText = sharedStrings.Convert(string.Empty);
                emptyText.Position++;
                currentCell.bwae = emptyText;
                return true;
            }
            return loadBlankCells;
        }
        switch (valueState.Format)
        {
            case NumericValue:
            case IntegerValue:
                if (loadNumericCells || currentCell.bwad == FormulaValue)
                {
                    SetCellValue(valueState.Format, valueState.Payload);
                    return true;
                }
                return false;
            case StringValue:
                if (loadStringCells || currentCell.bwad == FormulaValue)
                {
                    if (valueState.Mode == FormulaStringState)
                    {
                        if (currentCell.bwad == FormulaValue)
                        {
                            FormulaCell formula = (FormulaCell)currentCell.bwae;
                            formula.avcz = StringValue;
                            formula.avda = valueState.Payload;
                        }
                        else
                        {
                            string text = (string)valueState.Payload;
                            currentCell.bwad = StringValue;
                            // With light cells, text not yet in the table is converted and its
                            // Position set to 0.
                            if (useLightCells && sharedStrings.FindByName(text) == null)
                            {
                                CellText newText = sharedStrings.Convert(text);
                                newText.Position = 0;
                                currentCell.bwae = newText;
                            }
                            else
                            {
                                currentCell.bwae = sharedStrings.Convert(text);
                            }
                        }
                        return true;
                    }
                    CellText sharedText = (CellText)valueState.Payload;
                    if (sharedText != null)
                    {
                        if (currentCell.bwad == FormulaValue)
                        {
                            FormulaCell formula = (FormulaCell)currentCell.bwae;
                            formula.avcz = StringValue;
                            formula.avda = sharedText.Text;
                        }
                        else
                        {
                            // A plain cell taking a shared entry raises its Position; ReadCell
                            // lowers it again if the cell is later refused.
                            sharedText.Position++;
                            currentCell.bwad = StringValue;
                            currentCell.bwae = sharedText;
                        }
                    }
                    return true;
                }
                return false;
            case ErrorKindValue:
                if (loadErrorCells || currentCell.bwad == FormulaValue)
                {
                    SetCellValue(valueState.Format, valueState.Payload);
                    return true;
                }
                return false;
            case BooleanValue:
                if (loadBoolCells || currentCell.bwad == FormulaValue)
                {
                    SetCellValue(valueState.Format, valueState.Payload);
                    return true;
                }
                return false;
            default:
                if (loadBlankCells || currentCell.bwad == FormulaValue)
                {
                    return true;
                }
                return false;
        }
    }

    /// <summary>
    /// Honours the SheetSettings filter. lastColumn carries the highest column defined so far from
    /// one column element to the next.
    /// </summary>
    [BoolFlag(true)]
    private void ReadColumns(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement() || (filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        int lastColumn = -1;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301207895))
            {
                lastColumn = ReadColumn(reader, lastColumn);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one column range. The one-based bounds become zero-based (3..5 gives 2..4); with only
    /// a start the range is that single column, and a range without a start is ignored. Returns the
    /// highest column defined so far.
    /// </summary>
    [BoolFlag(true)]
    private int ReadColumn(XmlTokenReader reader, int lastColumn)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return lastColumn;
        }
        int firstIndex = -1;
        int lastIndex = -1;
        int styleIndex = -1;
        short outlineLevel = -1;
        double width = -1d;
        bool hasWidth = false;
        bool hidden = false;
        bool customWidth = false;
        bool collapsed = false;
        bool bestFit = false;
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301377636))
            {
                if (reader.IsValueEmpty())
                {
                    continue;
                }
                firstIndex = reader.ReadValueInt(0) - 1;
                if (lastIndex == -1)
                {
                    lastIndex = firstIndex;
                }
            }
            else if (name == StringTable.xjd(-301377626))
            {
                if (reader.IsValueEmpty())
                {
                    continue;
                }
                lastIndex = reader.ReadValueInt(0) - 1;
            }
            else if (name == StringTable.xjd(-301208695))
            {
                width = reader.ReadValueDouble(8d);
                if (width > -1d)
                {
                    hasWidth = true;
                }
            }
            else if (name == StringTable.xjd(-301208447))
            {
                styleIndex = reader.ReadValueInt(-1);
            }
            else if (name == StringTable.xjd(-301208464))
            {
                hidden = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301144516))
            {
                customWidth = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301145913))
            {
                outlineLevel = (short)reader.ReadValueInt(0);
            }
            else if (name == StringTable.xjd(-301144542))
            {
                collapsed = reader.ReadValueBool(false);
            }
            else if (name == StringTable.xjd(-301144382))
            {
                bestFit = reader.ReadValueBool(false);
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        if (lastIndex < 0 || firstIndex < 0)
        {
            return lastColumn;
        }
        ColumnCollection columns = cells.Columns;
        double defaultWidth = columns.ccwa();
        // Without a width attribute the default width is used, and the column's stored width is
        // left alone below.
        double columnWidth = hasWidth ? ToColumnWidth(width) : defaultWidth;
        int style = 15;
        if (styleIndex >= 0)
        {
            int mappedStyle = loadContext.GetSheetIndex(styleIndex);
            if (mappedStyle != -1)
            {
                style = mappedStyle;
            }
        }
        for (int index = firstIndex; index <= lastIndex; index++)
        {
            Column column;
            // A range reaching column 16383 uses one shared column object from columns.ccvz(),
            // starting at firstIndex, and stops after one pass; columnStyles is not updated for
            // such a range.
            if (lastIndex >= 16383)
            {
                column = columns.ccvz();
                column.ccvl(firstIndex);
            }
            else
            {
                columnStyles[index] = style;
                // A range starting before the highest column already defined goes through the
                // indexer; ranges further right are created through ccwe.
                if (firstIndex < lastColumn)
                {
                    column = columns[index];
                }
                else
                {
                    column = columns.ccwe(index);
                }
            }
            column.ccvo(!customWidth);
            if (hasWidth)
            {
                column.ccvg = columnWidth;
            }
            column.ccvn(style);
            if (outlineLevel != -1)
            {
                column.ccvl((byte)outlineLevel);
            }
            column.ccvm(hidden);
            column.IsCollapsed = collapsed;
            column.ccvn(bestFit);
            if (lastIndex >= 16383)
            {
                break;
            }
        }
        if (lastColumn <= lastIndex)
        {
            return lastIndex;
        }
        return lastColumn;
    }

    /// <summary>
    /// Width in characters times cjdv, rounded to whole pixels, then converted to width units: 10
    /// with cjdv 7 gives 70.5, so 70 pixels.
    /// </summary>
    private double ToColumnWidth(double width)
    {
        WorksheetCollection worksheets = loadContext.SourceWorkbook.Worksheets;
        return ColumnWidthConverter.DisplayToWidthUnits((int)(width * worksheets.cjdv + 0.5), worksheets);
    }

    /// <summary>
    /// Honours the SheetSettings filter; existing views are cleared before the new ones are read.
    /// </summary>
    [BoolFlag(true)]
    private void ReadSheetViews(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement() || (filterOptions & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        Sheet.cixy.Clear();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301121660))
            {
                ReadSheetView(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one view: adds it to the sheet, applies attributes, and sets the zoom after all
    /// attributes so a missing zoom still gives 100. Pane and selections from the children are
    /// applied at the end.
    /// </summary>
    [BoolFlag(true)]
    private void ReadSheetView(XmlTokenReader reader)
    {
        int zoom = 100;
        SheetViewState view = new SheetViewState(Sheet);
        Sheet.cixy.Add(view);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301123147))
                {
                    view.SetShowRowColumnHeaders(reader.ReadValueBool(true));
                }
                else if (name == StringTable.xjd(-301121548))
                {
                    view.SetShowZeros(reader.ReadValueBool(true));
                }
                else if (name == StringTable.xjd(-301121572))
                {
                    view.SetRightToLeft(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123268))
                {
                    view.ViewKind = EnumStringConverter.ParseViewType(reader.GetValue());
                }
                else if (name == StringTable.xjd(-301121762))
                {
                    zoom = reader.ReadValueInt(100);
                }
                else if (name == StringTable.xjd(-301145178))
                {
                    // The three zoom-scale attributes fill ZoomScales at indexes 0, 1 and 2, each
                    // defaulting to 100.
                    view.ZoomScales[0] = reader.ReadValueInt(100);
                }
                else if (name == StringTable.xjd(-301145208))
                {
                    view.ZoomScales[1] = reader.ReadValueInt(100);
                }
                else if (name == StringTable.xjd(-301145111))
                {
                    view.ZoomScales[2] = reader.ReadValueInt(100);
                }
                else if (name == StringTable.xjd(-301123122))
                {
                    string topLeftCell = reader.GetValue();
                    int rowIndex = 0;
                    int columnIndex = 0;
                    CellsHelper.CellNameToIndex(topLeftCell, out rowIndex, out columnIndex);
                    view.FirstVisibleRow = rowIndex;
                    view.FirstVisibleColumn = columnIndex;
                }
                else if (name == StringTable.xjd(-301123085))
                {
                    view.IsTabSelected = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301123287))
                {
                    view.SetShowOutline(reader.ReadValueBool(true));
                }
                else if (name == StringTable.xjd(-301145504))
                {
                    view.SetShowBreaks(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301145514))
                {
                    view.SetShowComments(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301123365))
                {
                    view.SetTabColorIndex(reader.ReadValueInt(64));
                }
                else if (name == StringTable.xjd(-301123520))
                {
                    view.SetShowGridlines(reader.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301121598))
                {
                    view.TopRow = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }
        view.SetZoom(zoom);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        TableBinding2 binding = new TableBinding2();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301145337))
            {
                binding.btps = ReadRangeRecord(reader);
            }
            else if (name == StringTable.xjd(-301161720))
            {
                if (reader.HasAttributes())
                {
                    ParameterItem selection = new ParameterItem();
                    selection.bhbc = reader.GetAttributeValue(StringTable.xjd(-301145271), null);
                    selection.bhbe = reader.GetAttributeValue(StringTable.xjd(-301115696), null);
                    selection.bhbb = reader.GetAttributeValue(StringTable.xjd(-301145337), null);
                    selection.bhbd = reader.GetAttributeInt(StringTable.xjd(-301145928), null, selection.bhbd);
                    binding.btpt.Add(selection);
                }
                reader.SkipElementContent();
            }
            else if (name == StringTable.xjd(-301125070))
            {
                ReadExtensionList(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        binding.btpu(view);
    }

    /// <summary>
    /// Reads pane attributes into a RangeRecord; returns null when the element has none.
    /// </summary>
    [BoolFlag(true)]
    private RangeRecord ReadRangeRecord(XmlTokenReader reader)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return null;
        }
        RangeRecord pane = new RangeRecord();
        while (reader.MoveToNextAttribute())
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301145254))
            {
                pane.uqm = reader.GetValue();
            }
            else if (name == StringTable.xjd(-301123118))
            {
                pane.uqi = reader.GetValue();
            }
            else if (name == StringTable.xjd(-301123122))
            {
                pane.uql = reader.GetValue();
            }
            else if (name == StringTable.xjd(-301145220))
            {
                pane.uqj = reader.ReadValueDouble(0d);
            }
            else if (name == StringTable.xjd(-301145233))
            {
                pane.uqk = reader.ReadValueDouble(0d);
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        return pane;
    }

    /// <summary>
    /// Reads root attributes: those with prefixes in the fixed table list are ignored, one prefix
    /// supplies the code name, and any other is kept as an AttributeEntry in Sheet.ciyj.oqj.
    /// </summary>
    [BoolFlag(true)]
    private bool ReadWorksheetAttributes(XmlTokenReader reader)
    {
        reader.SetTextMode(DefaultReaderFlag);
        reader.MoveToContent();
        string codeName = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string prefix = reader.GetPrefix();
                if (prefix == StringTable.xjd(-301192001) || prefix == StringTable.xjd(-301125002) || prefix == StringTable.xjd(-301192017) || prefix == StringTable.xjd(-301192033) || prefix == StringTable.xjd(-301192049) || prefix == StringTable.xjd(-301081430) || prefix == StringTable.xjd(-301114735) || prefix == StringTable.xjd(-301122412) || prefix == StringTable.xjd(-301380479) || prefix == StringTable.xjd(-301104747) || prefix == StringTable.xjd(-301122392) || prefix == StringTable.xjd(-301191937))
                {
                    continue;
                }
                if (prefix == StringTable.xjd(-301122443))
                {
                    codeName = reader.ReadValueString();
                    continue;
                }
                Sheet.ciyj.oqj.Add(new AttributeEntry(reader.GetPrefix(), reader.ReadValueString()));
            }
            reader.ResetToRoot();
        }
        // Without a code name attribute one is built from the sheet index text: two or three
        // characters get a table suffix, more than four give no code name.
        if (codeName == null)
        {
            string number = NumberFormatter.apeh(Sheet.Index);
            if (number.Length == 2)
            {
                number += StringTable.xjd(-301416388);
            }
            else if (number.Length == 3)
            {
                number += StringTable.xjd(-301355666);
            }
            else if (number.Length > 4)
            {
                number = null;
            }
            if (number != null)
            {
                codeName = StringTable.xjd(-301191955) + number + StringTable.xjd(-301191990);
            }
        }
        Sheet.cixs = codeName;
        return true;
    }

    /// <summary>
    /// Honours the ConditionalFormatting filter. Rule formulas are held in ruleFormulas and
    /// compiled only after all children are read, so in extension form the areas, which follow the
    /// rules, are already attached. A collection with no rule read is removed again.
    /// </summary>
    internal void ReadConditionalFormatting(XmlTokenReader reader, bool isExtension)
    {
        if ((filterOptions & LoadDataFilterOptions.ConditionalFormatting) == 0)
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        FormatConditionCollection conditions = new FormatConditionCollection(Sheet.cjbj());
        int collectionIndex = 0;
        ArrayList ruleFormulas = new ArrayList();
        bool hasRules = false;
        conditions.cfib = reader.GetAttributeBool(StringTable.xjd(-301144483), string.Empty, false);
        if (!isExtension)
        {
            string areas = reader.GetAttributeValue(StringTable.xjd(-301115696), string.Empty);
            if (!string.IsNullOrEmpty(areas))
            {
                AddCellAreasTo(areas, (CellAreaList)conditions.cfhz);
            }
            // In plain form the collection is added before its rules; in extension form it is
            // added when the area child arrives and rules exist.
            collectionIndex = Sheet.cizf.ccxb(conditions);
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301144108))
                {
                    string[] formulas = new string[2];
                    if (ReadConditionalFormattingRule(reader, conditions, false, formulas))
                    {
                        hasRules = true;
                    }
                    // ruleFormulas stays index-aligned with conditions: an entry is added only
                    // when the rule added a condition, and it is null when the rule had no
                    // formulas.
                    if (conditions.Count > ruleFormulas.Count)
                    {
                        ruleFormulas.Add(formulas[0] != null || formulas[1] != null ? formulas : null);
                    }
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301144108))
                {
                    string[] formulas = new string[2];
                    if (ReadConditionalFormattingRule(reader, conditions, true, formulas))
                    {
                        hasRules = true;
                    }
                    if (conditions.Count > ruleFormulas.Count)
                    {
                        ruleFormulas.Add(formulas[0] != null || formulas[1] != null ? formulas : null);
                    }
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301115696))
                {
                    string areas = reader.ReadElementText();
                    if (!string.IsNullOrEmpty(areas))
                    {
                        AddCellAreasTo(areas, (CellAreaList)conditions.cfhz);
                    }
                    if (conditions.Count > 0)
                    {
                        collectionIndex = Sheet.cizf.ccxb(conditions);
                    }
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        if (hasRules)
        {
            if (ruleFormulas.Count > 0)
            {
                // Each condition with formulas has them compiled through cfhg with the shared
                // formula writer, created on first use.
                for (int i = conditions.Count - 1; i > -1; i--)
                {
                    if (ruleFormulas[i] != null)
                    {
                        string[] formulas = (string[])ruleFormulas[i];
                        FormatCondition condition = conditions[i];
                        if (loadContext.drawingWriter == null)
                        {
                            loadContext.InitializeDrawingWriter();
                            loadContext.drawingWriter.adry(Sheet);
                        }
                        condition.cfhg(formulas[0], formulas[1], loadContext.drawingWriter);
                    }
                }
            }
            conditions.cfif();
            return;
        }
        Sheet.cizf.RemoveAt(collectionIndex);
    }

    /// <summary>
    /// Reads the identifier inside an extension child; the braces are stripped (the first and last
    /// character) and the rest parsed as a Guid, which throws FormatException on malformed text.
    /// </summary>
    private void ReadConditionalFormattingExtension(XmlTokenReader reader, FormatCondition condition)
    {
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301125075))
            {
                reader.Read();
                while (DocumentHelpers.AdvanceToStart(reader))
                {
                    if (reader.GetQualifiedName() == StringTable.xjd(-301379500))
                    {
                        string id = reader.ReadElementText();
                        condition.cfhg(new Guid(id.Substring(1, id.Length - 2)));
                    }
                    else
                    {
                        reader.SkipElementContent();
                    }
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one rule. An unrecognised type skips it and returns false; otherwise it returns true
    /// even when no condition was added. Children may create the condition; value and expression
    /// rules, and types other than icon set, data bar and color scale, always get a fresh condition
    /// after the children.
    /// </summary>
    private bool ReadConditionalFormattingRule(XmlTokenReader reader, FormatConditionCollection conditions, bool isExtension, string[] formulas)
    {
        string typeText = null;
        int dxfIndex = -1;
        int priority = -1;
        string text = null;
        string timePeriod = null;
        string rank = null;
        string percent = null;
        string bottom = null;
        string aboveAverage = null;
        string equalAverage = null;
        string stdDev = null;
        string ruleId = null;
        string operatorText = null;
        OperatorType operatorType = OperatorType.None;
        bool stopIfTrue = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301121493))
                {
                    priority = reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301357884))
                {
                    typeText = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301121054))
                {
                    dxfIndex = reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301142821))
                {
                    operatorText = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301144266))
                {
                    stopIfTrue = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301361690))
                {
                    text = reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301144300))
                {
                    rank = reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301144283))
                {
                    timePeriod = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301252847))
                {
                    percent = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301364608))
                {
                    bottom = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301144319))
                {
                    aboveAverage = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301144202))
                {
                    equalAverage = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301144229))
                {
                    stdDev = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301379500))
                {
                    ruleId = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        FormatConditionType type;
        if (EnumStringConverter.IsFormatConditionName(typeText))
        {
            type = EnumStringConverter.ParseFormatConditionType(typeText);
        }
        else
        {
            reader.SkipElementContent();
            return false;
        }
        if (!string.IsNullOrEmpty(operatorText))
        {
            // The operator is kept only for two rule types, compared as table strings.
            if (typeText == StringTable.xjd(-301192131) || typeText == StringTable.xjd(-301312242))
            {
                operatorType = EnumStringConverter.adbv(operatorText);
            }
        }
        FormatCondition condition = null;
        bool isNew = false;
        Style style = null;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            int formulaCount = 0;
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301285976) || name == StringTable.xjd(-301334521))
                {
                    // At most two formulas are kept, each prefixed with a table string when it
                    // does not start with '='; further formulas are skipped.
                    if (formulaCount < 2)
                    {
                        string formula = reader.ReadElementText();
                        if (!string.IsNullOrEmpty(formula) && formula[0] != '=')
                        {
                            formula = StringTable.xjd(-301352423) + formula;
                        }
                        formulas[formulaCount++] = formula;
                        continue;
                    }
                    reader.SkipElementContent();
                }
                else if (name == StringTable.xjd(-301109079))
                {
                    isNew = true;
                    condition = new FormatCondition(conditions);
                    condition.cfgr = type;
                    IconSet iconSet = ReadIconSet(reader, condition);
                    condition.cfhg(iconSet);
                }
                else if (name == StringTable.xjd(-301144631))
                {
                    isNew = true;
                    condition = new FormatCondition(conditions);
                    condition.cfgr = type;
                    ColorScale colorScale = ReadColorScale(reader, condition);
                    if (colorScale != null)
                    {
                        condition.cfhg(colorScale);
                    }
                }
                else if (name == StringTable.xjd(-301144880))
                {
                    if (!isExtension)
                    {
                        isNew = true;
                        condition = new FormatCondition(conditions);
                        condition.cfgr = type;
                        DataBar dataBar = ReadDataBar(reader, condition, isExtension);
                        condition.cfhg(dataBar);
                        continue;
                    }
                    // In extension form a data bar merges into an existing condition whose cfhk()
                    // equals the rule's Guid, searched over every collection on the sheet, and
                    // only when Sheet.cjbi() is true; without an identifier or a match it is
                    // skipped.
                    if (Sheet.cjbi())
                    {
                        if (string.IsNullOrEmpty(ruleId))
                        {
                            reader.SkipElementContent();
                            continue;
                        }
                        Guid id = new Guid(ruleId.Substring(1, ruleId.Length - 2));
                        foreach (FormatConditionCollection collection in Sheet.cizf)
                        {
                            for (int i = 0; i < collection.Count; i++)
                            {
                                FormatCondition existing = collection[i];
                                if (existing.cfhk().Equals(id))
                                {
                                    condition = existing;
                                    break;
                                }
                            }
                            if (condition != null)
                            {
                                break;
                            }
                        }
                        if (condition != null)
                        {
                            DataBar dataBar = ReadDataBar(reader, condition, isExtension);
                            condition.cfhg(dataBar);
                            continue;
                        }
                        reader.SkipElementContent();
                        continue;
                    }
                    reader.SkipElementContent();
                }
                else if (name == StringTable.xjd(-301117342))
                {
                    // An inline differential format is turned into a Style, used only when no
                    // valid dxf index is given.
                    CellStyleSpec differentialFormat = StylesReader.ReadDifferentialFormat(Sheet.cixw, reader);
                    style = new Style(Sheet.cixw);
                    ApplyDifferentialStyle(style, differentialFormat);
                }
                else if (name == StringTable.xjd(-301125070))
                {
                    // An extension child inside a plain data-bar rule links the condition to its
                    // extension entry by Guid.
                    if (!isExtension && condition != null && condition.Type == FormatConditionType.DataBar)
                    {
                        ReadConditionalFormattingExtension(reader, condition);
                        continue;
                    }
                    reader.SkipElementContent();
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        if (type == FormatConditionType.CellValue || type == FormatConditionType.Expression)
        {
            isNew = true;
            condition = new FormatCondition(conditions);
            condition.cfgr = type;
            condition.cfgq = operatorType;
        }
        else if (type != FormatConditionType.IconSet && type != FormatConditionType.DataBar && type != FormatConditionType.ColorScale)
        {
            isNew = true;
            condition = new FormatCondition(conditions);
            condition.cfgr = type;
            if (type == FormatConditionType.Top10)
            {
                if (rank != null)
                {
                    condition.Top10.Rank = EnumStringConverter.adbk(rank);
                }
                condition.Top10.IsBottom = EnumStringConverter.ParseBoolFlag(bottom, false);
                condition.Top10.IsPercent = EnumStringConverter.ParseBoolFlag(percent, false);
            }
            else if (type == FormatConditionType.AboveAverage)
            {
                condition.AboveAverage.IsAboveAverage = EnumStringConverter.ParseBoolFlag(aboveAverage, true);
                condition.AboveAverage.IsEqualAverage = EnumStringConverter.ParseBoolFlag(equalAverage, false);
                if (stdDev != null)
                {
                    condition.AboveAverage.StdDev = EnumStringConverter.adbk(stdDev);
                }
            }
            if (text != null)
            {
                condition.Text = text;
            }
            if (timePeriod != null)
            {
                condition.TimePeriod = EnumStringConverter.ParseTimePeriodType(timePeriod);
            }
        }
        if (condition != null)
        {
            condition.StopIfTrue = stopIfTrue;
            if (priority >= 0)
            {
                condition.cfgy = (short)priority;
            }
            if (isNew)
            {
                conditions.cfif(condition);
            }
            // A valid dxf index wins over an inline style; indexes at or beyond the Dxfs count are
            // ignored.
            if (dxfIndex != -1 && dxfIndex < Sheet.cixw.Dxfs.Count)
            {
                condition.cfhg(dxfIndex);
                condition.Style = new Style(Sheet.cixw);
                condition.Style.chyq(Sheet.cixw.Dxfs[dxfIndex], null);
            }
            else if (style != null)
            {
                condition.Style = style;
            }
        }
        // Keeps the counter ccwz above every priority seen: priority 5 with the counter at 3 gives
        // 6.
        if (priority >= conditions.cfhw.ccwz)
        {
            conditions.cfhw.ccwz = priority + 1;
        }
        return true;
    }

    /// <summary>
    /// Reads one icon; a missing index attribute gives 0 through Convert.ToInt32(null), while
    /// non-numeric text throws FormatException.
    /// </summary>
    private void ReadConditionalIcon(XmlTokenReader reader, ConditionalFormattingIcon icon)
    {
        string iconSet = reader.GetAttributeValue(StringTable.xjd(-301109079), null);
        string iconId = reader.GetAttributeValue(StringTable.xjd(-301142072), null);
        icon.Type = EnumStringConverter.TextToIconSet(iconSet);
        icon.Index = Convert.ToInt32(iconId);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Reads one threshold value. When the element's local name matches a table string, the value
    /// is a nested formula child, except for the lowest, highest and automatic types; otherwise the
    /// value attribute is used, prefixed with a table string.
    /// </summary>
    private ConditionalFormattingValue ReadConditionalValue(XmlTokenReader reader, FormatCondition condition)
    {
        ConditionalFormattingValue conditionValue = new ConditionalFormattingValue(condition);
        string typeText = null;
        string value = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301144851))
                {
                    conditionValue.IsGTE = reader.ReadValueBool(true);
                }
                else if (name == StringTable.xjd(-301357884))
                {
                    typeText = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301377566))
                {
                    value = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }
        conditionValue.Type = EnumStringConverter.ParseConditionValueType(typeText);
        if (reader.GetLocalName() == StringTable.xjd(-301164498))
        {
            switch (conditionValue.Type)
            {
                case FormatConditionValueType.LowestValue:
                case FormatConditionValueType.HighestValue:
                case FormatConditionValueType.AutomaticMin:
                case FormatConditionValueType.AutomaticMax:
                    reader.SkipElementContent();
                    break;
                default:
                    reader.Read();
                    while (DocumentHelpers.AdvanceToStart(reader))
                    {
                        if (reader.GetQualifiedName() == StringTable.xjd(-301285976))
                        {
                            conditionValue.Value = StringTable.xjd(-301352423) + reader.ReadElementText();
                        }
                        else
                        {
                            reader.SkipElementContent();
                        }
                    }
                    break;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(value))
            {
                conditionValue.Value = StringTable.xjd(-301352423) + value;
            }
            reader.SkipElementContent();
        }
        return conditionValue;
    }

    /// <summary>
    /// Reads icon-set attributes, then threshold values and icons in document order; each icon
    /// child fills the next entry of CfIcons.
    /// </summary>
    private IconSet ReadIconSet(XmlTokenReader reader, FormatCondition condition)
    {
        IconSet iconSet = new IconSet(condition);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301109079))
                {
                    iconSet.cfqq(EnumStringConverter.TextToIconSet(reader.GetValue()));
                }
                else if (name == StringTable.xjd(-301144906))
                {
                    iconSet.ShowValue = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301144922))
                {
                    iconSet.cfql = reader.ReadValueBool(false);
                }
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return iconSet;
        }
        int iconIndex = 0;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301144953))
            {
                ConditionalFormattingValue value = ReadConditionalValue(reader, condition);
                iconSet.Cfvos.ccxv(value);
            }
            else if (name == StringTable.xjd(-301192152))
            {
                ConditionalFormattingIcon icon = iconSet.CfIcons[iconIndex];
                ReadConditionalIcon(reader, icon);
                iconIndex++;
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return iconSet;
    }

    /// <summary>
    /// Builds a color scale from threshold values and colors: two values give minimum and maximum
    /// colors, three give minimum, middle and maximum (the third color optional). Any other count
    /// returns null, and the caller then attaches nothing.
    /// </summary>
    private ColorScale ReadColorScale(XmlTokenReader reader, FormatCondition condition)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        ColorScale colorScale = new ColorScale(condition);
        ConditionalFormattingValueCollection values = new ConditionalFormattingValueCollection(condition);
        ArrayList colors = new ArrayList(3);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301144953))
            {
                ConditionalFormattingValue value = ReadConditionalValue(reader, condition);
                values.ccxv(value);
            }
            else if (name == StringTable.xjd(-301351487))
            {
                CellColor2 color = StylesReader.ReadColor(reader);
                colors.Add(color);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        if (values.Count == 2)
        {
            colorScale.ccuw = values[0];
            colorScale.ccuy = values[1];
            colorScale.ccvc((CellColor2)colors[0]);
            colorScale.ccve((CellColor2)colors[1]);
        }
        else if (values.Count == 3)
        {
            colorScale.ccuw = values[0];
            colorScale.ccux = values[1];
            colorScale.ccuy = values[2];
            colorScale.ccvc((CellColor2)colors[0]);
            colorScale.ccvd((CellColor2)colors[1]);
            if (colors.Count > 2)
            {
                colorScale.ccve((CellColor2)colors[2]);
            }
        }
        else
        {
            colorScale = null;
        }
        return colorScale;
    }

    /// <summary>
    /// In plain form a new data bar is filled; in extension form the condition's existing one is
    /// updated with the extension attributes. Lengths are set only when their attributes were read,
    /// and ShowValue only in plain form.
    /// </summary>
    private DataBar ReadDataBar(XmlTokenReader reader, FormatCondition condition, bool isExtension)
    {
        DataBar dataBar = null;
        if (!isExtension)
        {
            dataBar = new DataBar(condition);
        }
        else
        {
            dataBar = condition.DataBar;
        }
        string gradient = null;
        string border = null;
        string direction = null;
        string negativeColorSameAsPositive = null;
        string negativeBorderColorSameAsPositive = null;
        string axisPosition = null;
        int minLength = -1;
        int maxLength = -1;
        bool showValue = true;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301145040))
                {
                    minLength = reader.ReadValueInt(-1);
                }
                else if (name == StringTable.xjd(-301145056))
                {
                    maxLength = reader.ReadValueInt(-1);
                }
                else if (name == StringTable.xjd(-301144906))
                {
                    showValue = reader.ReadValueBool(true);
                }
                else if (name == StringTable.xjd(-301333125))
                {
                    direction = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301308432))
                {
                    gradient = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301252881))
                {
                    border = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301144979))
                {
                    negativeColorSameAsPositive = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301145072))
                {
                    negativeBorderColorSameAsPositive = reader.GetValue();
                }
                else if (name == StringTable.xjd(-301145024))
                {
                    axisPosition = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }
        if (isExtension)
        {
            if (gradient != null)
            {
                dataBar.BarFillType = EnumStringConverter.IsTrueFlag(gradient) ? DataBarFillType.Gradient : DataBarFillType.Solid;
            }
            if (border != null)
            {
                dataBar.BarBorder.Type = EnumStringConverter.IsTrueFlag(border) ? DataBarBorderType.Solid : DataBarBorderType.None;
            }
            if (direction != null)
            {
                dataBar.Direction = EnumStringConverter.TextToTextDirection(direction);
            }
            // A missing axis position gives Automatic, and a missing negative-color flag gives
            // Color.
            dataBar.AxisPosition = axisPosition == null ? DataBarAxisPosition.Automatic : EnumStringConverter.TextToDataBarAxisPosition(axisPosition);
            if (negativeColorSameAsPositive == null)
            {
                dataBar.NegativeBarFormat.ColorType = DataBarNegativeColorType.Color;
            }
            else
            {
                dataBar.NegativeBarFormat.ColorType = EnumStringConverter.IsTrueFlag(negativeColorSameAsPositive) ? DataBarNegativeColorType.SameAsPositive : DataBarNegativeColorType.Color;
            }
            if (negativeBorderColorSameAsPositive != null)
            {
                dataBar.NegativeBarFormat.BorderColorType = EnumStringConverter.IsTrueFlag(negativeBorderColorSameAsPositive) ? DataBarNegativeColorType.SameAsPositive : DataBarNegativeColorType.Color;
            }
        }
        if (minLength != -1)
        {
            dataBar.MinLength = minLength;
        }
        if (maxLength != -1)
        {
            dataBar.MaxLength = maxLength;
        }
        if (!isExtension)
        {
            dataBar.ShowValue = showValue;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return dataBar;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301144953))
            {
                ConditionalFormattingValue value = ReadConditionalValue(reader, condition);
                // An AutomaticMin value clears the first slot so it always lands there; otherwise
                // the first value read becomes cdbf and later ones cdbg, so a pair min then max
                // gives cdbf min and cdbg max.
                if (value.Type == FormatConditionValueType.AutomaticMin)
                {
                    dataBar.cdbf = null;
                }
                if (dataBar.cdbf == null)
                {
                    dataBar.cdbf = value;
                }
                else
                {
                    dataBar.cdbg = value;
                }
            }
            else if (name == StringTable.xjd(-301351487))
            {
                dataBar.cdbs(StylesReader.ReadColor(reader));
            }
            else if (name == StringTable.xjd(-301192165))
            {
                dataBar.NegativeBarFormat.cgbc(StylesReader.ReadColor(reader));
            }
            else if (name == StringTable.xjd(-301192191))
            {
                dataBar.NegativeBarFormat.cgbd(StylesReader.ReadColor(reader));
            }
            else if (name == StringTable.xjd(-301192087))
            {
                dataBar.cdbr(StylesReader.ReadColor(reader));
            }
            else if (name == StringTable.xjd(-301192103))
            {
                dataBar.BarBorder.cdbw(StylesReader.ReadColor(reader));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return dataBar;
    }

    /// <summary>
    /// Copies a differential format onto a style after resetting it through chyq(0). Fill uses the
    /// gradient data when present, otherwise the plain fill. A number-format index above Dxfs.cexx
    /// is passed as -1 with its custom text; smaller ones are mapped through DxfCollection.cexy.
    /// </summary>
    internal static void ApplyDifferentialStyle(Style style, CellStyleSpec spec)
    {
        style.chyq((byte)0);
        if (spec.arer != null)
        {
            if (spec.arer.bdaw != null)
            {
                GradientData.ApplyTo(spec.arer.bdaw, style);
            }
            else if (spec.arer.bdav != null)
            {
                spec.arer.bdav.buie(style, false);
            }
        }
        if (spec.areq != null)
        {
            spec.areq.ajwc(style);
        }
        if (spec.ares != null)
        {
            spec.ares.accl(style);
        }
        if (spec.aret != null)
        {
            DxfRef numberFormat = spec.aret;
            if (numberFormat.blfd >= 0 || !string.IsNullOrEmpty(numberFormat.blff))
            {
                if (numberFormat.blfd > style.chyv().Dxfs.cexx)
                {
                    style.chyr(-1, numberFormat.blff);
                }
                else
                {
                    style.chyr(DxfCollection.cexy(numberFormat.blfd), numberFormat.blff);
                }
            }
        }
        if (spec.areu != null)
        {
            spec.areu.amlc(style, true);
        }
        if (spec.arev != null)
        {
            spec.arev.aikw(style);
        }
    }
}
