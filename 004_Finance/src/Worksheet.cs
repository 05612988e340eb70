/// <summary>
/// Keeps one sheet's sparse row and cell store, per-column formats keyed by column index and a base
/// column format. It converts sizes between character widths, pixels, points, twentieths of a point
/// and inches using layout metrics read from the environment's sheet collection. Style lookups fall
/// back from cell to row to column to base format, and ApplyStyle rewrites style indexes at all
/// three levels through one shared remapping table. The stateFlags byte is shared state: its lowest
/// bit is read both by GetDefaultRowHeight and by IsVisible.
/// </summary>
internal sealed class Worksheet : System.Collections.IEnumerable
{
    /// <summary>
    /// Format used for any column that has no entry in lineFormats; its Width is the default column
    /// width in characters.
    /// </summary>
    internal TableCell BaseLineFormat;
    /// <summary>
    /// Despite its name, this holds the default row height in twentieths of a point;
    /// GetDefaultRowHeight divides it by 20 and SegmentList receives it at creation.
    /// </summary>
    internal double Width;
    private bool isProtected;
    private CellRangeCollection context;
    private SharedStringTable owner;
    private SegmentList cells;
    private Worksheet2 environment;
    internal short Flags;
    private SpanCollection cache;
    private bool widthChanged;
    /// <summary>
    /// A negative value means no value is set; GetFixedOrDefault then falls back to its argument.
    /// </summary>
    private short fixedValue = -1;
    /// <summary>
    /// Bit value 1 marks an explicitly set default row height and is also read as the hidden flag
    /// by IsVisible; bit value 2 is the special state that makes missing rows report zero height.
    /// </summary>
    private byte stateFlags;
    /// <summary>
    /// Column formats keyed by column index; SetColumnWidthChars and ApplyStyle use its indexer
    /// even for columns that IndexOfKey reports as absent.
    /// </summary>
    private SortedEntryList lineFormats;
    private byte paletteIndex;
    private byte alternateMode;

    /// <summary>
    /// The environment and string table are stored before Initialize, because Initialize reads
    /// layout settings through GetSettings, which goes through the environment.
    /// </summary>
    internal Worksheet(SharedStringTable stringTable, Worksheet2 worksheet)
    {
        this.environment = worksheet;
        this.owner = stringTable;
        this.Initialize();
    }

    /// <summary>
    /// Returns LoadedCount from the store, which can differ from the Count the row loops below
    /// iterate.
    /// </summary>
    public int CellCount()
    {
        return this.cells.LoadedCount;
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        System.Collections.IEnumerator enumerator = new CellEnumerator(this.cells);
        return enumerator;
    }

    public System.Collections.IEnumerator EnumerateCells()
    {
        System.Collections.IEnumerator enumerator = new CollectionEnumerator2(this.cells);
        return enumerator;
    }

    internal double GetWidth()
    {
        return this.Width;
    }

    /// <summary>
    /// Truncates the default row height to an unsigned 16-bit value, so 264.0 gives 264.
    /// </summary>
    internal int GetWidthCode()
    {
        double width = this.Width;
        return (ushort)width;
    }

    internal double GetBaseWidth()
    {
        return this.BaseLineFormat.Width;
    }

    /// <summary>
    /// Keeps the base format and the column format list in step by passing the same width to both.
    /// </summary>
    internal void SetBaseWidth(double value)
    {
        this.BaseLineFormat.Width = value;
        this.GetLineFormats().SetScale(value);
    }

    internal SharedStringTable GetOwner()
    {
        return this.owner;
    }

    public SegmentList GetCells()
    {
        return this.cells;
    }

    internal Worksheet2 GetEnvironment()
    {
        return this.environment;
    }

    private void Initialize()
    {
        this.context = new CellRangeCollection();
        // Base column width: take the layout width times 8 plus the spacing, round up to the next
        // multiple of 8 (always strictly higher, since 1 is added even on an exact multiple), and
        // spread the extra pixels over one character. With width 7 and spacing 5: 61, rounded to
        // 64, giving 8 + 3/7 ≈ 8.43.
        int totalWidth = this.GetSettings().GetLayoutWidth() * 8 + this.GetSettings().GetLayoutSpacing();
        int roundedWidth = (totalWidth / 8 + 1) * 8;
        double baseWidth = 8.0 + (roundedWidth - totalWidth) / (double) this.GetSettings().GetLayoutWidth();
        this.BaseLineFormat = new TableCell(0, this.environment, baseWidth);
        // Default row height starts at 255 twentieths (12.75 points) and becomes 264 (13.2 points)
        // whenever layout X is not 0x60.
        this.Width = 255.0;
        this.isProtected = false;
        if (this.GetSettings().GetLayoutX() != 0x60)
        {
            this.Width = 264.0;
        }
        // The store and the column list are built after the base width and row height exist,
        // because both receive those values at construction.
        this.cells = new SegmentList(this, this.Width, 0x10);
        this.cache = new SpanCollection(this.environment);
        this.Flags = 0x4c1;
        this.lineFormats = new SortedEntryList(this.environment, baseWidth);
    }

    /// <summary>
    /// Tests bit 0x4000 of Flags, which the initial value 0x4c1 leaves clear.
    /// </summary>
    internal bool HasExtendedFlag()
    {
        return ((this.Flags & 0x4000) != 0);
    }

    internal SpanCollection GetCache()
    {
        return this.cache;
    }

    /// <summary>
    /// GetCell and GetOrCreateCell differ only in the first flag passed to GetOrAddValue; GetRow
    /// and GetOrCreateRow swap the two flags they pass to GetOrCreateEntry.
    /// </summary>
    public Cell GetCell(int row, int column)
    {
        return this.cells.GetOrAddValue(row, column, false, false, false);
    }

    public SheetRow GetRow(int row)
    {
        return this.GetCells().GetOrCreateEntry(row, true, false);
    }

    public Cell GetOrCreateCell(int row, int column)
    {
        return this.cells.GetOrAddValue(row, column, true, false, false);
    }

    public SheetRow GetOrCreateRow(int row)
    {
        return this.GetCells().GetOrCreateEntry(row, false, true);
    }

    public TableCell GetLineFormat(int column)
    {
        return this.GetLineFormats().FindByKey(column);
    }

    public bool IsRowHidden(int row)
    {
        // With these flags GetOrCreateEntry can return null, so a row with no entry is reported as
        // not hidden.
        SheetRow sheetRow = this.GetCells().GetOrCreateEntry(row, true, false);
        if (sheetRow == null)
        {
            return false;
        }
        return sheetRow.IsHidden();
    }

    public CellRange GetRange(string firstCell, string lastCell)
    {
        int firstRow;
        int firstColumn;
        int lastRow;
        int lastColumn;
        DateConverter.ParseCellName(firstCell, out firstRow, out firstColumn);
        DateConverter.ParseCellName(lastCell, out lastRow, out lastColumn);
        // Reversed corners are rejected; inclusive counts follow, so corners at rows 2 and 4 give
        // a row count of 3.
        if ((firstRow > lastRow) || (firstColumn > lastColumn))
        {
            throw new System.ArgumentException(StringTable2.GetString(1901557345));
        }
        return this.CreateRange(firstRow, firstColumn, ((lastRow - firstRow) + 1), ((lastColumn - firstColumn) + 1));
    }

    public CellRange CreateRange(int firstRow, int firstColumn, int rowCount, int columnCount)
    {
        // Zero counts are rejected here, then the counts are turned back into inclusive last
        // indexes for the bounds check, so rowCount 3 from row 2 checks row 4.
        if ((rowCount == 0) || (columnCount == 0))
        {
            throw new System.ArgumentException(StringTable2.GetString(1901557210));
        }
        NumericText.CheckRangeIndex(firstRow, firstColumn, (firstRow + rowCount) - 1, (firstColumn + columnCount) - 1);
        CellRange range = new CellRange(firstRow, firstColumn, rowCount, columnCount, this);
        return range;
    }

    /// <summary>
    /// Looks a cell up by its position in the store rather than by row and column.
    /// </summary>
    public Cell this[int offset]
    {
        get { return this.cells.SeekToOffset(offset); }
    }

    public Cell GetCellChecked(int row, int column)
    {
        // Validates the indexes first, then uses the same lookup flags as GetCellByReference;
        // GetCellIncluding lets the caller choose the first flag.
        NumericText.CheckCellIndex(row, column);
        return this.cells.GetOrAddValue(row, column, false, true, true);
    }

    public Cell GetCellByReference(string cellName)
    {
        int row;
        int column;
        DateConverter.ParseCellName(cellName, out row, out column);
        return this.cells.GetOrAddValue(row, column, false, true, true);
    }

    internal Cell GetCellIncluding(int row, int column, bool flag)
    {
        return this.cells.GetOrAddValue(row, column, flag, true, true);
    }

    public void ClearCells()
    {
        this.cells.ClearEntries();
    }

    public double GetDefaultColumnWidth()
    {
        // Converts the pixel width to units by dividing by layout X in single precision;
        // SetDefaultColumnWidth is the inverse, rounding to whole pixels, so 1.0 at layout X 80
        // becomes 80 pixels.
        float width = ((float) this.GetWidthInPixels()) / ((float) this.GetSettings().GetLayoutX());
        return width;
    }

    public void SetDefaultColumnWidth(double d)
    {
        this.SetWidthInPixels((int) ((d * this.GetSettings().GetLayoutX()) + 0.5));
    }

    private double GetScaleFactor()
    {
        // Widths are scaled up by 5 percent only in page layout view; GetPixelWidth applies the
        // factor and rounds to the nearest pixel.
        bool isScaled = this.environment.ViewKind() == ScaleMode.PageLayout;
        double factor = isScaled ? 1.05 : 1.0;
        return factor;
    }

    internal int GetPixelWidth()
    {
        return (int) ((this.GetWidthInPixels() * this.GetScaleFactor()) + 0.5);
    }

    public int GetWidthInPixels()
    {
        double width = this.GetBaseWidth();
        // Above one character, the result is the width times the character width plus a padding of
        // layoutWidth*layoutHeight/256, each rounded. With 8.43, 7 and 128: 59 + 4 = 63. At one
        // character or less, the width scales the whole character-plus-padding cell: 0.5 gives 6.
        if (width > 1.0)
        {
            int charPixels = (int) ((width * this.GetSettings().GetLayoutWidth()) + 0.5);
            int padding = (int) (((this.GetSettings().GetLayoutWidth() * this.GetSettings().GetLayoutHeight()) / 256.0) + 0.5);
            return (charPixels + padding);
        }
        int pixels = (int) ((width * (this.GetSettings().GetLayoutWidth() + ((int) (((this.GetSettings().GetLayoutWidth() * this.GetSettings().GetLayoutHeight()) / 256.0) + 0.5)))) + 0.5);
        return pixels;
    }

    public void SetWidthInPixels(int pixels)
    {
        // Zero goes straight to ApplyWidth, avoiding the padding subtraction. Otherwise the
        // padding is removed, the rest is divided by the character width and rounded to two
        // decimals, so 63 pixels with 7 and 128 gives (63-4)/7 → 8.43.
        if (pixels == 0)
        {
            this.ApplyWidth(0.0);
        }
        else
        {
            int charWidth = this.GetSettings().GetLayoutWidth();
            int height = this.GetSettings().GetLayoutHeight();
            double w = (int) ((((pixels - (int) (((charWidth * height) / 256.0) + 0.5)) * 100.0) / charWidth) + 0.5) / 100.0;
            this.ApplyWidth(w);
        }
    }

    public double GetColumnWidth()
    {
        return this.GetBaseWidth();
    }

    public void SetColumnWidth(double value)
    {
        // Values outside [0, 256) are ignored without an error.
        if ((value >= 0.0) && (value < 256.0))
        {
            double d = value;
            int charWidth = this.GetSettings().GetLayoutWidth();
            int padding = (int) (((this.GetSettings().GetLayoutHeight() / 256.0) * charWidth) + 0.5);
            int pixels;
            // The width is snapped to a whole pixel count and read back to two decimals. Widths
            // from 1 count one extra character in the pixels and subtract it again: 8.43 with
            // character width 7 and padding 4 gives 70 pixels and back 8.43. Smaller widths scale
            // over character width plus padding.
            if (d >= 1.0)
            {
                pixels = (int) ((((d + 1.0) * charWidth) + padding) + 0.5);
                d = (int) ((((pixels - padding) - charWidth) * 100.0) / charWidth + 0.5) / 100.0;
            }
            else
            {
                pixels = (int) ((d * (charWidth + padding)) + 0.5);
                d = (int) (((pixels * 100.0) / (charWidth + padding)) + 0.5) / 100.0;
            }
            // SetBaseWidth already rescales the same column list that the following SetScale call
            // updates again.
            this.SetBaseWidth(d);
            this.widthChanged = true;
            this.lineFormats.SetScale(d);
        }
    }

    /// <summary>
    /// Unlike SetColumnWidth, this applies the value without a range check or pixel snapping, but
    /// it still marks the width as changed.
    /// </summary>
    internal void ApplyWidth(double value)
    {
        this.SetBaseWidth(value);
        this.widthChanged = true;
        this.lineFormats.SetScale(value);
    }

    internal bool IsWidthChanged()
    {
        return this.widthChanged;
    }

    public double GetDefaultRowHeight()
    {
        // Once a default height has been set explicitly, it is returned exactly. Otherwise it is
        // rounded up to whole pixels at layout X: 255 twentieths is 12.75 points, and at X 120
        // that is 21.25 pixels, rounded to 22, giving 13.2 points.
        if ((this.stateFlags & 1) != 0)
        {
            return (this.Width / 20.0);
        }
        return ((System.Math.Ceiling(((this.Width / 20.0) * this.GetSettings().GetLayoutX()) / 72.0) * 72.0) / this.GetSettings().GetLayoutX());
    }

    public void SetDefaultRowHeight(double value)
    {
        // Values outside 0 to 409.5 points are ignored. The height is stored in rounded twentieths
        // (15 becomes 300), pushed to the store, and bit 1 is set so the getter stops rounding.
        if ((value <= 409.5) && (value >= 0.0))
        {
            this.Width = (int) ((value * 20.0) + 0.5);
            this.cells.ApplyFormat(this.Width, false);
            this.stateFlags = (byte) (this.stateFlags | 1);
        }
    }

    public bool IsProtected()
    {
        return this.isProtected;
    }

    public void SetProtected(bool value)
    {
        this.isProtected = value;
    }

    public void SetColumnPoints(int row, int pixels)
    {
        // Despite the names, these two methods set a row's height in points, converting pixels by
        // 72/layout X or inches by 72.
        double points = (pixels * 72f) / ((float) this.GetSettings().GetLayoutX());
        this.SetColumnWidthPoints(row, points);
    }

    public void SetColumnPointsWidth(int row, double inches)
    {
        this.SetColumnWidthPoints(row, inches * 72.0);
    }

    public void SetColumnWidthPoints(int row, double height)
    {
        // 409.5 points is 8190 twentieths, so the checked range always fits the unsigned 16-bit
        // raw height.
        if ((height < 0.0) || (height > 409.5))
        {
            throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.GetString(1901557229));
        }
        int twips = (int)((height * 20) + 0.5);
        ushort rawHeight = (ushort) twips;
        // Creates the row entry when missing. Any nonzero height sets the row's visible flag to
        // false and zero sets it to true.
        SheetRow sheetRow = this.cells.GetOrCreateEntry(row, false, true);
        sheetRow.SetHeightRaw(rawHeight);
        if (height != 0.0)
        {
            sheetRow.SetVisible(false);
        }
        else
        {
            sheetRow.SetVisible(true);
        }
    }

    public double GetRowHeightPoints(int row)
    {
        NumericText.CheckRowIndex(row);
        int index = this.cells.FindIndex(row);
        // An existing row reports zero when hidden, otherwise raw/20, so 300 gives 15. A missing
        // row reports zero in the special state and the default height otherwise.
        if (index != -1)
        {
            SheetRow sheetRow = this.cells.GetEntry(index);
            if (sheetRow.IsHidden())
            {
                return 0.0;
            }
            return (sheetRow.GetHeightRaw() / 20.0);
        }
        if (this.IsSpecialState())
        {
            return 0.0;
        }
        return this.GetDefaultRowHeight();
    }

    internal int GetRowHeightPixels(int row)
    {
        NumericText.CheckRowIndex(row);
        int index = this.cells.FindIndex(row);
        if (index != -1)
        {
            SheetRow sheetRow = this.cells.GetEntry(index);
            // Unlike GetRowHeightPoints, hidden rows and the special state are not checked, and
            // conversion uses layout Y: 15 points at Y 120 gives 25 pixels.
            return (int) ((((sheetRow.GetHeightRaw() / 20.0) * this.GetSettings().GetLayoutY()) / 72.0) + 0.5);
        }
        return (int) ((((this.GetDefaultRowHeight() * this.GetSettings().GetLayoutY()) / 72.0) + 0.5));
    }

    public int GetRowHeightUnits(int row)
    {
        double points = this.GetRowHeightPoints(row);
        // Truncates rather than rounds after converting points at layout X.
        return (int) ((points * this.GetSettings().GetLayoutX()) / 72.0);
    }

    public double GetRowHeightInches(int row)
    {
        double points = this.GetRowHeightPoints(row);
        return (points / 72.0);
    }

    public void SetColumnBySize(int column, int size)
    {
        int charWidth = this.GetSettings().GetLayoutWidth();
        int height = this.GetSettings().GetLayoutHeight();
        int spacing = this.GetSettings().GetLayoutSpacing();
        // Sizes smaller than one character plus spacing become a proportional fraction. Larger
        // sizes have the padding removed and are divided by the character width.
        // SetColumnWidthChars then snaps the result again.
        if (size < (charWidth + spacing))
        {
            double w = ((double)size) / ((double)(charWidth + spacing));
            this.SetColumnWidthChars(column, w);
        }
        else
        {
            double w = (int) ((((size - (int) (((charWidth * height) / 256.0) + 0.5)) * 100.0) / charWidth) + 0.5) / 100.0;
            this.SetColumnWidthChars(column, w);
        }
    }

    public void SetColumnWidthInUnits(int column, double width)
    {
        // Converts units to whole pixels at layout X before delegating.
        this.SetColumnBySize(column, (int) ((this.GetSettings().GetLayoutX() * width) + 0.5));
    }

    public void SetColumnWidthChars(int column, double width)
    {
        // Unlike SetColumnWidth, an out-of-range width throws here.
        if ((width > 255.0) || (width < 0.0))
        {
            throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.GetString(1901557177));
        }
        int charWidth = this.GetSettings().GetLayoutWidth();
        int padding = (int) (((this.GetSettings().GetLayoutHeight() / 256.0) * charWidth) + 0.5);
        int pixels;
        // Same pixel snapping as SetColumnWidth, so 8.43 stays 8.43 with character width 7 and
        // padding 4.
        if (width >= 1.0)
        {
            pixels = (int) ((((width + 1.0) * charWidth) + padding) + 0.5);
            width = (int) (((pixels - padding) - charWidth) * 100.0 / charWidth + 0.5) / 100.0;
        }
        else
        {
            pixels = (int) ((width * (charWidth + padding)) + 0.5);
            width = (int) (((pixels * 100.0) / (charWidth + padding)) + 0.5) / 100.0;
        }
        int index = this.lineFormats.IndexOfKey(column);
        // A new column format gets cell index 15, the same key ApplyStyle uses for rows without a
        // custom style, and format index 0. An existing entry only has its width replaced.
        if (index == -1)
        {
            TableCell format = this.lineFormats[column];
            format.SetWidth(width);
            format.SetCellIndex(15);
            format.SetFormatIndex((byte) 0);
        }
        else
        {
            TableCell existing = this.lineFormats.GetByIndex(index);
            existing.SetWidth(width);
        }
    }

    public int GetColumnPixels(int column)
    {
        // Same conversion as GetWidthInPixels, but applied to the column's own width, which falls
        // back to the base width.
        NumericText.CheckColumnIndex(column);
        double width = this.GetColumnWidthValue(column);
        if (width > 1.0)
        {
            int charPixels = (int) ((width * this.GetSettings().GetLayoutWidth()) + 0.5);
            int padding = (int) ((this.GetSettings().GetLayoutWidth() * this.GetSettings().GetLayoutHeight()) / 256.0 + 0.5);
            return (charPixels + padding);
        }
        int pixels = (int) ((width * (this.GetSettings().GetLayoutWidth() + ((int) ((this.GetSettings().GetLayoutWidth() * this.GetSettings().GetLayoutHeight()) / 256.0 + 0.5)))) + 0.5);
        return pixels;
    }

    public double GetColumnWidthInUnits(int column)
    {
        double units = (double) this.GetColumnPixels(column) / (double) this.GetSettings().GetLayoutX();
        return units;
    }

    public double GetColumnWidthValue(int column)
    {
        NumericText.CheckColumnIndex(column);
        int index = this.lineFormats.IndexOfKey(column);
        if (index != -1)
        {
            TableCell format = this.lineFormats.GetByIndex(index);
            // A blank column format reports zero width; a column with no entry reports the base
            // width.
            if (format.IsBlank())
            {
                return 0.0;
            }
            return format.GetWidth();
        }
        return this.GetBaseWidth();
    }

    internal CellRangeCollection GetContext()
    {
        return this.context;
    }

    internal SheetCollection GetSettings()
    {
        return this.environment.Sheets();
    }

    public int GetFirstRowIndex()
    {
        // Returns the row index of the first entry, in store order, that has cells. An empty sheet
        // gives 0, the same result as data starting at row 0.
        for (int i = 0; i < this.cells.Count; i++)
        {
            SheetRow sheetRow = this.cells.GetEntry(i);
            if (sheetRow.HasCells())
            {
                return sheetRow.RowIndex;
            }
        }
        return 0;
    }

    public int GetFirstColumnIndex()
    {
        int column = -1;
        // Takes the column of the cell at position 0 in each non-empty row and keeps the smallest,
        // so rows starting at columns 3 and 1 give 1. It returns 0 when no row has cells.
        for (int i = 0; i < this.cells.Count; i++)
        {
            SheetRow sheetRow = this.cells.GetEntry(i);
            if (sheetRow.HasCells())
            {
                Cell cell = sheetRow.GetCell(0);
                if ((cell.GetColumnIndex() < column) || (column < 0))
                {
                    column = cell.GetColumnIndex();
                }
            }
        }
        if (column >= 0)
        {
            return column;
        }
        return 0;
    }

    internal int GetRowIndexOf(int row)
    {
        return this.cells.FindLastKeyOr(row);
    }

    public int GetCellTotal()
    {
        return this.cells.MaxValueKey();
    }

    public int GetFixedValue()
    {
        return this.fixedValue;
    }

    internal void SetFixedValue(short value)
    {
        this.fixedValue = value;
    }

    internal int GetFixedOrDefault(short defaultValue)
    {
        // Any negative stored value, including the initial -1, yields the caller's default.
        if (this.fixedValue < 0)
        {
            return defaultValue;
        }
        return this.fixedValue;
    }

    internal byte GetStateFlags()
    {
        return this.stateFlags;
    }

    internal void SetStateFlags(byte value)
    {
        this.stateFlags = value;
    }

    public bool IsVisible()
    {
        // Reads the same bit that marks an explicit default row height, so SetDefaultRowHeight
        // also clears visibility and SetVisible(true) brings back rounded default heights.
        return ((this.stateFlags & 1) == 0);
    }

    public void SetVisible(bool value)
    {
        if (!value)
        {
            this.stateFlags = (byte) (this.stateFlags | 1);
        }
        else
        {
            // Mask 254 clears only bit value 1; mask 253 below clears only bit value 2.
            this.stateFlags = (byte) (this.stateFlags & 254);
        }
    }

    internal bool IsSpecialState()
    {
        if ((this.stateFlags & 2) != 0)
        {
            return true;
        }
        return false;
    }

    internal void SetSpecialState(bool value)
    {
        if (value)
        {
            this.stateFlags = (byte) (this.stateFlags | 2);
        }
        else
        {
            this.stateFlags = (byte) (this.stateFlags & 253);
        }
    }

    public SortedEntryList GetLineFormats()
    {
        return this.lineFormats;
    }

    internal byte GetPaletteIndex()
    {
        return this.paletteIndex;
    }

    internal void SetPaletteIndex(byte value)
    {
        this.paletteIndex = value;
    }

    internal byte GetAlternateMode()
    {
        return this.alternateMode;
    }

    internal void SetAlternateMode(byte value)
    {
        this.alternateMode = value;
    }

    public void SetLineStyle(int i, Cell2 iLine, FlagSet2 style)
    {
        // The format list indexer is used directly, so any column index it accepts can be styled.
        TableCell format = this.GetLineFormats()[i];
        format.MergeInto(iLine, style);
    }

    public void SetCellStyle(int row, Cell2 iLine, FlagSet2 style)
    {
        NumericText.CheckRowIndex(row);
        // Validates the row and creates its entry if needed before applying the style.
        this.GetCells().GetOrCreateEntry(row, false, true).ApplyStyleToRange(iLine, style);
    }

    public void ApplyStyle(Cell2 iLine, FlagSet2 sType)
    {
        // In this path one style index is registered for iLine, and every column from 0 to 255,
        // every stored row and every cell is pointed at it. Shared cells get their text re-set as
        // a string value.
        if (sType.GetOption01())
        {
            int styleIndex = this.GetSettings().IndexOfLink(iLine);
            for (int i = 0; i <= 255; i++)
            {
                this.lineFormats[i].SetCellIndex(styleIndex);
            }
            SheetRow sheetRow = null;
            Cell cell = null;
            for (int j = 0; j < this.cells.Count; j++)
            {
                sheetRow = this.cells.GetEntry(j);
                sheetRow.SetOutlineLevel(styleIndex);
                System.Collections.ArrayList list = sheetRow.GetCells();
                for (int k = 0; k < list.Count; k++)
                {
                    cell = (Cell) list[k];
                    cell.SetChainIndex(styleIndex);
                    if (cell.IsShared())
                    {
                        cell.SetStringValue(cell.GetText());
                    }
                }
            }
        }
        else
        {
            SheetRow sheetRow2;
            // Maps each old style index to the new index created for it. Because the same table is
            // used for columns, rows and cells, each distinct old index is copied, merged with
            // iLine and registered only once. For example, if every column uses 15, the first
            // column creates new index n, the other 255 reuse n, and rows without a custom style
            // then also reuse ht[15].
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            int key = 0;
            for (int j = 0; j < 0x100; j++)
            {
                TableCell format = this.lineFormats[j];
                if (ht[format.GetCellIndex()] != null)
                {
                    format.SetCellIndex((int) ht[format.GetCellIndex()]);
                }
                else
                {
                    Cell2 style = format.CreateNewCell();
                    NumericText.CopyFormatting(iLine, style, sType);
                    // The old index is saved before it is overwritten, so the table is keyed by
                    // the old index.
                    key = format.GetCellIndex();
                    format.SetCellIndex(this.GetSettings().IndexOfLink(style));
                    ht.Add(key, format.GetCellIndex());
                }
            }
            for (int j = 0; j < this.cells.Count; j++)
            {
                sheetRow2 = this.cells.GetEntry(j);
                if (sheetRow2.HasCustomStyle())
                {
                    if (ht[sheetRow2.GetOutlineLevel()] != null)
                    {
                        sheetRow2.SetOutlineLevel((int) ht[sheetRow2.GetOutlineLevel()]);
                    }
                    else
                    {
                        Cell2 style = sheetRow2.CreateEffectiveStyle();
                        NumericText.CopyFormatting(iLine, style, sType);
                        key = sheetRow2.GetOutlineLevel();
                        sheetRow2.SetOutlineLevel(this.GetSettings().IndexOfLink(style));
                        ht.Add(key, sheetRow2.GetOutlineLevel());
                    }
                }
                else if (ht[15] != null)
                {
                    sheetRow2.SetOutlineLevel((int) ht[15]);
                }
                else
                {
                    Cell2 style = sheetRow2.CreateEffectiveStyle();
                    NumericText.CopyFormatting(iLine, style, sType);
                    key = 15;
                    sheetRow2.SetOutlineLevel(this.GetSettings().IndexOfLink(style));
                    ht.Add(key, sheetRow2.GetOutlineLevel());
                }
                for (int k = 0; k < sheetRow2.GetCellCount(); k++)
                {
                    Cell cell2 = sheetRow2.GetCell(k);
                    // Shared-formula cells get the formatting applied to their shared formula
                    // before their own index is remapped.
                    if (cell2.IsShared())
                    {
                        cell2.GetSharedFormula().ApplyFormatting(cell2, iLine, sType);
                    }
                    if (ht[cell2.GetChainIndex()] != null)
                    {
                        cell2.SetChainIndex((int) ht[cell2.GetChainIndex()]);
                    }
                    else
                    {
                        Cell2 style = cell2.CreateFormula();
                        NumericText.CopyFormatting(iLine, style, sType);
                        key = cell2.GetChainIndex();
                        cell2.SetChainIndex(this.GetSettings().IndexOfLink(style));
                        ht.Add(key, cell2.GetChainIndex());
                    }
                }
            }
        }
    }

    public Cell2 GetStyleAt(int row, int column)
    {
        // The resolved index can be -1 when no level carries a style; it is wrapped as returned.
        int index = this.GetStyleIndex(row, column);
        Cell2 line = new Cell2(this.GetSettings());
        line.LinkToWorksheet(this.GetSettings(), index);
        return line;
    }

    internal int GetStyleIndex(int row, int column)
    {
        // Precedence is cell, then a row with a custom style, then the column format. The base
        // format is consulted only when the column has no entry at all, so a column entry without
        // a cell yields -1.
        Cell cell = this.cells.GetOrAddValue(row, column, true, false, false);
        if (cell != null)
        {
            return cell.ResolveSheetIndex();
        }
        SheetRow sheetRow = this.cells.GetOrCreateEntry(row, true, false);
        if ((sheetRow != null) && sheetRow.HasCustomStyle())
        {
            return sheetRow.GetOutlineLevel();
        }
        int index = this.lineFormats.IndexOfKey(column);
        if (index != -1)
        {
            TableCell format = this.lineFormats.GetByIndex(index);
            if (format.HasCell())
            {
                return format.GetCellIndex();
            }
        }
        else if (this.BaseLineFormat.HasCell())
        {
            return this.BaseLineFormat.GetCellIndex();
        }
        return -1;
    }

    internal int GetCellStyleIndex(int row, int column)
    {
        // Unlike GetStyleIndex, the cell and the base format are skipped, and FindIndex is used so
        // no row entry is touched.
        int index = this.cells.FindIndex(row);
        if (index != -1)
        {
            SheetRow sheetRow = this.cells.GetEntry(index);
            if (sheetRow.HasCustomStyle())
            {
                return sheetRow.GetOutlineLevel();
            }
        }
        index = this.lineFormats.IndexOfKey(column);
        if (index != -1)
        {
            TableCell format = this.lineFormats.GetByIndex(index);
            if (format.HasCell())
            {
                return format.GetCellIndex();
            }
        }
        return -1;
    }
}
