/*
 * Snapshots a workbook's style table and item table. Remap later restores those snapshots if the
 * worksheet collection now holds different ones, and renumbers cell references when the swap
 * removed styles or brought in records. The constructor also records per-format limits and the
 * sheet count. The cell walks visit sheets from last to first and reach rows and cells through
 * position cursors that return a negative value when exhausted.
 */
using System;
using Aspose.Cells;

internal sealed class WorksheetRefRemapper
{
    internal readonly int MaxRows;
    internal readonly short MaxColumns;
    internal readonly int MaxItems;
    internal readonly int SheetCount;
    internal readonly SaveFormat FileFormat;
    [FieldFlag]
    internal Workbook Workbook;
    internal FlagSet2 RowMapping;
    internal FlagSet2 ColumnMapping;
    [FieldFlag]
    private StyleCollection2 styles;
    [FieldFlag]
    private ReferenceTable references;

    internal WorksheetRefRemapper(Workbook workbook, SaveFormat format)
    {
        this.Workbook = workbook;
        this.FileFormat = format;
        WorksheetCollection sheets;
        sheets = workbook.Worksheets;
        SheetCount = sheets.Count;
        this.references = (ReferenceTable)sheets.cjbz;
        this.styles = (StyleCollection2)sheets.cjfi();
        // Excel97To2003 gets MaxRows 65535, MaxColumns 255 and MaxItems 32767; all other formats
        // get 1048575, 16383 and int.MaxValue.
        if (format == SaveFormat.Excel97To2003)
        {
            MaxRows = (int)ushort.MaxValue;
            MaxColumns = byte.MaxValue;
            MaxItems = 32767;
            return;
        }
        MaxRows = 1048575;
        MaxColumns = (short)16383;
        MaxItems = int.MaxValue;
    }

    internal void Remap()
    {
        WorksheetCollection sheets;
        sheets = this.Workbook.Worksheets;
        bool stringsChanged;
        bool stylesChanged;
        stylesChanged = false;
        stringsChanged = false;
        // Only when the style table was replaced: if it is a CommentsDrawing with abcj() above -1,
        // unused styles are removed from the snapshot with that index, and stylesChanged is set
        // only if any were removed. The snapshot is restored in either case.
        if (sheets.cjfi() != this.styles)
        {
            StyleTable current;
            current = sheets.cjfi();
            if (current is CommentsDrawing)
            {
                int index;
                index = ((CommentsDrawing)current).abcj();
                if (index > -1)
                {
                    stylesChanged = this.styles.RemoveUnusedStyles(index, TrimMode.Full) > 0;
                }
            }
            sheets.cjef(this.styles);
        }
        IItemCollection items;
        items = sheets.cjbz;
        // If the item collection was replaced, a SheetNameRegistry with records marks strings as
        // changed; the snapshot is restored either way, but items still refers to the replaced
        // collection for the counting below.
        if (items != this.references)
        {
            if (items is SheetNameRegistry)
            {
                stringsChanged = ((SheetNameRegistry)items).HasRecords();
            }
            sheets.cjef(this.references);
        }
        if (!stylesChanged && !stringsChanged)
        {
            return;
        }
        int[] styleMapping;
        styleMapping = null;
        if (stylesChanged)
        {
            // A null mapping skips the cell walk.
            styleMapping = this.styles.RemapStyleIndices();
            if (styleMapping != null)
            {
                this.RemapCellStyles(styleMapping);
            }
        }
        if (stringsChanged)
        {
            int[] counts;
            // One counter per entry of the replaced collection; CopyFrom fills mapping from old to
            // new index and returns how many changed, and cells are rewritten only if any did.
            counts = new int[items.Count()];
            this.CountStringReferences(counts);
            int[] mapping;
            mapping = new int[counts.Length];
            int changed;
            changed = this.references.CopyFrom(counts, mapping, items);
            if (changed > 0)
            {
                this.RemapStringReferences(mapping);
            }
        }
    }

    /// <summary>
    /// Every style index found on a row or cell must be a valid mapping index. Example with mapping
    /// {0, 0, 1}: index 2 becomes 1, index 1 becomes 0, and index 0 is not rewritten.
    /// </summary>
    private void RemapCellStyles(int[] mapping)
    {
        WorksheetCollection sheets;
        sheets = this.Workbook.Worksheets;
        int position, sheetIndex, styleIndex;
        for (sheetIndex = this.SheetCount - 1; sheetIndex > -1; sheetIndex--)
        {
            CellCollection cells;
            cells = sheets[sheetIndex].Cells.cbnh();
            IPositionCursor rows;
            rows = cells.GetSegment();
            // position is reused by the inner cursor; each cursor keeps its own place, so the row
            // loop resumes correctly.
            while ((position = rows.Position()) >= 0)
            {
                TreeNode row;
                row = cells.ong(position, true);
                // The row's own index from GetSize2() is remapped through Truncate before its
                // cells are visited.
                styleIndex = row.GetSize2();
                if (styleIndex != mapping[styleIndex])
                {
                    row.Truncate(mapping[styleIndex]);
                }
                if (row.GetSize() > 0)
                {
                    IPositionCursor columns;
                    columns = row.GetSegment();
                    while ((position = columns.Position()) >= 0)
                    {
                        styleIndex = row.IndexOf(position);
                        if (styleIndex != mapping[styleIndex])
                        {
                            row.SetLink(position, mapping[styleIndex]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts how many string cells refer to each string index, across the first SheetCount sheets
    /// as counted at construction; counts must have room for the largest index found.
    /// </summary>
    private void CountStringReferences(int[] counts)
    {
        WorksheetCollection sheets;
        sheets = this.Workbook.Worksheets;
        int position, sheetIndex, stringIndex;
        TreeNode row;
        CellRecord4 emptyValue;
        emptyValue = new CellRecord4();
        for (sheetIndex = this.SheetCount - 1; sheetIndex > -1; sheetIndex--)
        {
            CellCollection cells;
            cells = sheets[sheetIndex].Cells.cbnh();
            IPositionCursor rows;
            rows = cells.GetSegment();
            while ((position = rows.Position()) >= 0)
            {
                row = cells.ong(position, true);
                if (row.GetSize() > 0)
                {
                    IPositionCursor columns;
                    columns = row.GetSegment();
                    while ((position = columns.Position()) >= 0)
                    {
                        if (row.GetColumn(position) == ValueKind5.String)
                        {
                            stringIndex = row.GetLevel(position);
                            // A negative index is not counted, and the cell gets the one shared
                            // empty CellRecord4 instead. Example: two cells with index 3 and one
                            // with -1 give counts[3] = 2.
                            if (stringIndex < 0)
                            {
                                row.SetValue(position, emptyValue);
                            }
                            else
                            {
                                counts[stringIndex]++;
                            }
                        }
                    }
                }
            }
        }
    }

    private void RemapStringReferences(int[] mapping)
    {
        WorksheetCollection sheets;
        sheets = this.Workbook.Worksheets;
        int position, sheetIndex, stringIndex;
        for (sheetIndex = this.SheetCount - 1; sheetIndex > -1; sheetIndex--)
        {
            CellCollection cells;
            cells = sheets[sheetIndex].Cells.cbnh();
            // Sheets whose cells return false from ont() are skipped.
            if (cells.ont())
            {
                IPositionCursor rows;
                rows = cells.GetSegment();
                while ((position = rows.Position()) >= 0)
                {
                    TreeNode row;
                    row = cells.ong(position, true);
                    if (row.GetSize() > 0)
                    {
                        IPositionCursor columns;
                        columns = row.GetSegment();
                        while ((position = columns.Position()) >= 0)
                        {
                            if (row.GetColumn(position) == ValueKind5.String)
                            {
                                stringIndex = row.GetLevel(position);
                                // Runs after CountStringReferences in Remap, and writes only the
                                // indices that the mapping changes.
                                if (stringIndex != mapping[stringIndex])
                                {
                                    row.SetLevel(position, mapping[stringIndex]);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
