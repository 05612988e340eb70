/*
 * Reads one sheet element from an XML token stream into a workbook worksheet, counting how many
 * columns and rows use each style so that the most common ones can become the sheet defaults.
 * LoadSheet picks or adds the worksheet and applies properties from the context's lookup tables.
 * It then sends child elements to the column, row, title and group readers, which call one another
 * recursively and advance the shared cursors currentRow and currentColumn. Row and cell readers
 * record per-column style counts in ColumnGroup2 entries and each row's dominant style as a
 * RangeInfo2 entry on the SheetContext2. Once the children are consumed, ApplySheetDefaults builds
 * the print title string and sets the standard width and default row height from those counts.
 */
using Aspose.Cells;
using System;
using System.Collections;
internal sealed class SheetLoader
{
    [FieldFlag]
    private XmlTokenReader reader;
    [FieldFlag]
    private WorkbookContext2 context;
    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;
    /// <summary>
    /// Created fresh by each LoadSheet call and appended to context.ahzo; every child reader writes
    /// into its asmd and asme lists, so it must exist before any child element is read.
    /// </summary>
    private SheetContext2 sheetContext;
    /// <summary>
    /// Title bounds are zero-based indices; -1 means no title block of that kind was seen.
    /// </summary>
    private int titleRowStart;
    private int titleRowEnd;
    private int titleColumnStart;
    private int titleColumnEnd;
    /// <summary>
    /// Index of the last row or column consumed so far, -1 before the first; each reader advances
    /// it by the span it reads.
    /// </summary>
    private int currentRow;
    private int currentColumn;

    /// <summary>
    /// Maps a style name to the number of rows or columns carrying that style, counting only styles
    /// whose size differs from the default.
    /// </summary>
    private Hashtable rowStyleCounts;
    private Hashtable columnStyleCounts;

    /// <summary>
    /// Rows or columns with no style, an unknown style or a default-sized style are counted here
    /// instead of in the style tables.
    /// </summary>
    private int defaultColumnCount;
    private int defaultRowCount;
    /// <summary>
    /// Captured by ReadRowAttributes as currentColumn when the first row starts, so it is the last
    /// column index declared by column elements before any row.
    /// </summary>
    private int definedColumnEnd;
    /// <summary>
    /// Starts at 255 and is raised once to 1023 by ReadRow when a row runs past it.
    /// </summary>
    private int columnLimit = 255;
    /// <summary>
    /// Index of the target worksheet in Worksheets; name references are read with this value plus
    /// one.
    /// </summary>
    private int sheetIndex;

    internal SheetLoader(WorkbookContext2 c)
    {
        this.context = c;
        this.sheetIndex = 0;
    }

    /// <summary>
    /// Clears the cursors, title bounds and style tables before a sheet is read;
    /// defaultColumnCount, defaultRowCount, definedColumnEnd and columnLimit are not touched here.
    /// </summary>
    private void Reset()
    {
        this.currentRow = (this.currentColumn = -1);
        this.titleRowStart = (this.titleRowEnd = -1);
        this.titleColumnStart = (this.titleColumnEnd = -1);
        this.columnStyleCounts = new Hashtable();
        this.rowStyleCounts = new Hashtable();
    }

    private void ApplySheetDefaults()
    {
        if (this.worksheet == null)
        {
            return;
        }
        string text = string.Empty;
        // Title rows are written one-based, so titleRowStart 0 and titleRowEnd 1 put 1 and 2 into
        // the string around the separator.
        if (this.titleRowEnd != -1)
        {
            text = StringTable.xjd(-301351161) + NumberFormatter.aped(this.titleRowStart + 1) + StringTable.xjd(-301351152) + NumberFormatter.aped(this.titleRowEnd + 1);
        }
        if (this.titleColumnEnd != -1)
        {
            // The joining separator is added only when both a row part and a column part exist.
            if (this.titleRowEnd != -1)
            {
                text += StringTable.xjd(-301353964);
            }
            text = text + StringTable.xjd(-301351161) + Aspose.Cells.CellsHelper.ColumnIndexToName(this.titleColumnStart) + StringTable.xjd(-301351152) + Aspose.Cells.CellsHelper.ColumnIndexToName(this.titleColumnEnd);
        }
        // The print titles are left untouched when no title block was read.
        if (text != string.Empty)
        {
            this.worksheet.cjaf().cgeg(text);
        }
        // Chooses the column bound from definedColumnEnd: above 1024 gives 16383, exactly 1024
        // gives 1024, anything else gives 255.
        int num = 255;
        if (this.definedColumnEnd > 1024)
        {
            num = 16383;
        }
        else if (this.definedColumnEnd == 1024)
        {
            num = 1024;
        }

        // Starting threshold: the default columns plus every column after definedColumnEnd up to
        // the bound, e.g. 3 + 255 - 9 = 249. A styled column group must exceed this count to win.
        int num2 = this.defaultColumnCount + num - this.definedColumnEnd;
        double num3 = 64.8;


        IEnumerator enumerator = this.columnStyleCounts.Keys.GetEnumerator();
        // Keeps the style with the highest strictly greater count, taking its width when the style
        // is found; the threshold rises even when the style lookup returns null.
        while (enumerator.MoveNext())
        {
            string text2 = (string)enumerator.Current;
            int num4 = (int)this.columnStyleCounts[text2];
            if (num4 > num2)
            {
                num2 = num4;
                ColumnStyle columnStyle = (ColumnStyle)this.context.ahzg[text2];
                if (columnStyle != null)
                {
                    num3 = columnStyle.adhv();
                }
            }
        }
        // The chosen width goes both to sheetContext.asmg and, divided by 72, to
        // StandardWidthInch.
        this.sheetContext.asmg = num3;
        this.sheetContext.asmb.Cells.StandardWidthInch = num3 / 72.0;
        this.sheetContext.asml(this.currentRow);
        // The current default row height value is kept unless a row style wins below.
        int num5 = this.sheetContext.asmb.Cells.cbnc();
        num2 = this.defaultRowCount;


        enumerator = this.rowStyleCounts.Keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string text3 = (string)enumerator.Current;
            int num6 = (int)this.rowStyleCounts[text3];
            // A row style wins only if its count beats both the running best and 1024; with
            // defaultRowCount 10, a style on 2000 rows wins but one on 900 rows does not.
            if (num6 > num2 && num6 > 1024)
            {
                RowFormat rowFormat = (RowFormat)this.context.ahze[text3];
                if (rowFormat != null)
                {
                    num5 = rowFormat.uhb();
                    num2 = num6;
                    // If the winning format's uhc() is false, the row heights are marked as not
                    // matching the default.
                    if (!rowFormat.uhc())
                    {
                        this.sheetContext.asmb.Cells.IsDefaultRowHeightMatched = false;
                    }
                }
            }
        }
        this.sheetContext.asmb.Cells.cbnb(num5);
    }

    /// <summary>
    /// Normalises a print area string before storing it: it drops a four-character prefix when the
    /// marker is present and removes sheet-name qualifiers in three forms (plain name, name with
    /// one substring replaced, and a wrapped form). It then turns spaces into commas and rewrites
    /// two marker strings.
    /// </summary>
    private void SetPrintArea(string c)
    {
        if (c.StartsWith(StringTable.xjd(-301312202)))
        {
            c = c.Substring(4);
        }
        c = c.Replace(this.worksheet.Name + StringTable.xjd(-301356944), string.Empty);
        string text = this.worksheet.Name.Replace(StringTable.xjd(-301356183), StringTable.xjd(-301360243));
        c = c.Replace(text + StringTable.xjd(-301356944), string.Empty);
        c = c.Replace(StringTable.xjd(-301356183) + text + StringTable.xjd(-301239419), string.Empty);
        c = c.Replace(' ', ',');
        c = c.Replace(StringTable.xjd(-301351161), string.Empty);
        c = c.Replace(StringTable.xjd(-301332419), StringTable.xjd(-301351153));
        this.worksheet.cjaf().PrintArea = c;
    }

    /// <summary>
    /// Entry point for one sheet element. The reader must sit on that element; it is consumed
    /// fully, including the early-return paths.
    /// </summary>
    internal void LoadSheet(XmlTokenReader c)
    {
        this.reader = c;
        this.Reset();
        string text = null;
        string text2 = null;
        // With no attributes, worksheet and sheetIndex keep whatever an earlier call on this
        // loader set.
        if (c.HasAttributes())
        {
            string c2 = null;
            while (c.MoveToNextAttribute())
            {
                string name = c.GetQualifiedName().ToLower();
                if (name == StringTable.xjd(-301357850))
                {
                    c2 = c.ReadValueString();
                }
                else if (name == StringTable.xjd(-301333610))
                {
                    text = c.ReadValueString();
                }
                else if (name == StringTable.xjd(-301094303))
                {
                    text2 = c.GetValue();
                }
            }
            // A name attribute selects an existing sheet through cjex; otherwise a new worksheet
            // is appended and used.
            if (c2 != null)
            {
                int num2 = this.context.ahzc.Worksheets.cjex(c2);
                this.worksheet = this.context.ahzc.Worksheets[num2];
                this.sheetIndex = num2;
            }
            else
            {
                int index = this.context.ahzc.Worksheets.Add();
                this.worksheet = this.context.ahzc.Worksheets[index];
                this.sheetIndex = index;
            }
            // Returns the reader from the attributes to the element itself, so the emptiness check
            // and Read below act on the element.
            c.ResetToRoot();
        }
        this.sheetContext = new SheetContext2(this.context, this.worksheet);
        this.context.ahzo.Add(this.sheetContext);
        // The style name indexes context.ahzn; properties are applied only when an entry exists.
        if (text != null && this.context.ahzn[text] != null)
        {
            SheetProperties properties = (SheetProperties)this.context.ahzn[text];
            if (!properties.bgqf())
            {
                this.worksheet.cizn(false, false);
            }
            if (properties.bgqc != null)
            {
                this.worksheet.TabColor = ConversionHelper.ParseColor(properties.bgqc);
            }
            // Three of the anchor kinds turn on right-to-left display; every other value leaves it
            // unchanged.
            switch (properties.bgqg())
            {
                case AnchorKind.bgwa:
                case AnchorKind.bgwb:
                case AnchorKind.bgwf:
                    this.worksheet.DisplayRightToLeft = true;
                    break;
            }
            // A drawing loader is looked up by the properties' key and, if present, applied to the
            // worksheet's cjaf() object.
            if (properties.bgqe() != null)
            {
                SheetDrawingLoader drawingLoader = (SheetDrawingLoader)this.context.ahzm[properties.bgqe()];
                if (drawingLoader != null)
                {
                    drawingLoader.ynd(this.worksheet.cjaf(), this.context);
                }
            }
        }
        if (text2 != null)
        {
            this.SetPrintArea(text2);
        }
        // An empty sheet element returns before ApplySheetDefaults, so no defaults are set for it.
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
            return;
        }
        c.Read();
        // Dispatches each child by its lower-cased name; unknown children are skipped whole so the
        // loop stays aligned with the stream.
        while (DocumentHelpers.AdvanceToStart(c))
        {
            string text4 = c.GetQualifiedName().ToLower();
            if (text4 == StringTable.xjd(-301333768))
            {
                this.ReadColumn();
            }
            else if (text4 == StringTable.xjd(-301333779))
            {
                this.ReadRow();
            }
            else if (text4 == StringTable.xjd(-301333795))
            {
                this.ReadTitleRows();
            }
            else if (text4 == StringTable.xjd(-301333819))
            {
                this.ReadTitleColumns();
            }
            else if (text4 == StringTable.xjd(-301333982))
            {
                this.ReadColumnGroup();
            }
            else if (text4 == StringTable.xjd(-301334007))
            {
                this.ReadRowGroup();
            }
            else if (text4 == StringTable.xjd(-301093957))
            {
                SpreadsheetLoader.ReadNameRefs(c, this.context.aiad, this.sheetIndex + 1);
            }
            else if (text4 == StringTable.xjd(-301094314))
            {
                // After an external reference, every remaining sibling is skipped and the method
                // returns without calling ApplySheetDefaults.
                this.ReadExternalReference();
                while (DocumentHelpers.AdvanceToStart(c))
                {
                    c.SkipElementContent();
                }
                return;
            }
            else
            {
                c.SkipElementContent();
            }
        }
        this.ApplySheetDefaults();
    }

    /// <summary>
    /// Links this sheet to an external workbook sheet. It reuses or creates an ExternalLink for the
    /// path, appends the sheet name to it, and points the last cjev entry at that link and sheet.
    /// </summary>
    private void ReadExternalReference()
    {
        string path = null;
        string sheetName = null;
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                string name = this.reader.GetQualifiedName();
                if (name == StringTable.xjd(-301425542))
                {
                    path = this.reader.ReadValueString();
                    path = FormulaParser5.ltt(path);
                }
                else if (name == StringTable.xjd(-301093981))
                {
                    sheetName = this.reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301093998))
                {
                    // This attribute is read only to move past its value; the result is not used.
                    this.reader.ReadValueString();
                }
            }
            this.reader.ResetToRoot();
        }
        // context.aiab maps a path to its link index; a new link is appended and its index (Count
        // - 1) stored so later sheets with the same path share it.
        object value = this.context.aiab[path];
        ExternalLink link = null;
        int num = -1;
        if (value == null)
        {
            link = new ExternalLink(AddInKind.External);
            link.SetPathAndSheets(path, null, default(PathFlags));
            this.context.ahzc.Worksheets.cjez().anlv(link);
            num = this.context.ahzc.Worksheets.cjez().Count - 1;
            this.context.aiab[path] = num;
        }
        else
        {
            num = ValueConverter.ObjectToInt32(value);
            link = this.context.ahzc.Worksheets.cjez()[num];
        }
        link.AddSheetName(sheetName);
        // The sheet name was just appended, so its index is the last one in the link's name list.
        int num2 = link.GetSheetNames().Length - 1;
        ArrayCellInfo info = this.context.ahzc.Worksheets.cjev()[this.context.ahzc.Worksheets.cjev().Count - 1];
        // Both indices are narrowed to ushort for the cjev entry.
        info.bfth = (ushort)num;
        info.bfti = info.bftj = (ushort)num2;
        this.context.ahzc.Worksheets.cjex(this.context.ahzc.Worksheets.Count - 1);
        // context.aiac maps this worksheet's name to the link's cache for that sheet.
        this.context.aiac[this.worksheet.Name] = link.GetOrCreateSheetCache(num2);
        this.reader.SkipElementContent();
    }

    /// <summary>
    /// Only the outermost title block sets titleColumnStart because of the -1 check, while each
    /// block that ends overwrites titleColumnEnd. Nested blocks therefore widen the range to the
    /// outer block's end. An empty element leaves both bounds unchanged.
    /// </summary>
    private void ReadTitleColumns()
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        if (this.titleColumnStart == -1)
        {
            this.titleColumnStart = this.currentColumn + 1;
        }
        this.reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            string text = this.reader.GetQualifiedName().ToLower();
            if (text == StringTable.xjd(-301333768))
            {
                this.ReadColumn();
            }
            else if (text == StringTable.xjd(-301333819))
            {
                this.ReadTitleColumns();
            }
            else if (text == StringTable.xjd(-301333982))
            {
                this.ReadColumnGroup();
            }
            else
            {
                this.reader.SkipElementContent();
            }
        }
        this.titleColumnEnd = this.currentColumn;
    }

    [BoolFlag(true)]
    private void ReadColumnGroup()
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        this.reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            string text = this.reader.GetQualifiedName().ToLower();
            if (text == StringTable.xjd(-301333768))
            {
                this.ReadColumn();
            }
            else if (text == StringTable.xjd(-301333819))
            {
                this.ReadTitleColumns();
            }
            else if (text == StringTable.xjd(-301333982))
            {
                this.ReadColumnGroup();
            }
            else
            {
                this.reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one column element covering n columns (default 1). It counts them as default or
    /// styled, then appends a ColumnGroup2 entry recording their start, span and style.
    /// </summary>
    private void ReadColumn()
    {
        string text = null;
        int n = 1;
        string c = null;
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                string name = this.reader.GetQualifiedName().ToLower();
                if (name == StringTable.xjd(-301333610))
                {
                    text = this.reader.ReadValueString();
                }
                else if (name == StringTable.xjd(-301333627))
                {
                    n = this.reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301333529))
                {
                    c = this.reader.ReadValueString();
                }
            }
        }
        this.reader.SkipElementContent();
        if (text == null)
        {
            this.defaultColumnCount += n;
        }
        else
        {
            ColumnStyle columnStyle = (ColumnStyle)this.context.ahzg[text];
            // A missing style, or one whose adhv() is within 0.0001 of 64.8, counts the columns as
            // default rather than styled.
            if (columnStyle == null || Math.Abs(columnStyle.adhv() - 64.8) < 0.0001)
            {
                this.defaultColumnCount += n;
            }
            else
            {
                if (this.columnStyleCounts[text] == null)
                {
                    this.columnStyleCounts.Add(text, n);
                }
                else
                {
                    int num = (int)this.columnStyleCounts[text];
                    this.columnStyleCounts[text] = num + n;
                }
            }
        }
        ColumnGroup2 column = new ColumnGroup2();
        // Without a style attribute the entry takes the context's ahzq name with index 15.
        if (c == null)
        {
            column.awik = this.context.ahzq;
            column.awil = 15;
        }
        else
        {
            column.awik = c;
            // For a style found in ahzd, a named style is re-added through AddStyleAt and that
            // result used; an unnamed one uses the stored index directly. An unknown name leaves
            // awil unset.
            object obj = this.context.ahzd[c];
            if (obj != null)
            {
                StyleCollection2 styles = (StyleCollection2)(object)this.context.ahzc.Worksheets.cjfi();
                Aspose.Cells.Style style = styles.GetStyle((int)obj);
                if (!string.IsNullOrEmpty(style.Name))
                {
                    column.awil = styles.AddStyleAt(style, (int)obj, null);
                }
                else
                {
                    column.awil = (int)obj;
                }
            }
        }
        // With currentColumn 4 and n 3, the entry covers columns 5 to 7 and the cursor ends at 7.
        column.awij = this.currentColumn + 1;
        column.awii = n;
        this.currentColumn += n;
        this.sheetContext.asmd.Add(column);
    }
    [BoolFlag(true)]
    private void ReadTitleRows()
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        if (this.titleRowStart == -1)
        {
            this.titleRowStart = this.currentRow + 1;
        }
        this.reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            string text = this.reader.GetQualifiedName().ToLower();
            if (text == StringTable.xjd(-301333779))
            {
                this.ReadRow();
            }
            else if (text == StringTable.xjd(-301333795))
            {
                this.ReadTitleRows();
            }
            else if (text == StringTable.xjd(-301334007))
            {
                this.ReadRowGroup();
            }
            else
            {
                this.reader.SkipElementContent();
            }
        }
        this.titleRowEnd = this.currentRow;
    }
    [BoolFlag(true)]
    private void ReadRowGroup()
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        this.reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            string text = this.reader.GetQualifiedName().ToLower();
            if (text == StringTable.xjd(-301333779))
            {
                this.ReadRow();
            }
            else if (text == StringTable.xjd(-301333795))
            {
                this.ReadTitleRows();
            }
            else if (text == StringTable.xjd(-301334007))
            {
                this.ReadRowGroup();
            }
            else
            {
                this.reader.SkipElementContent();
            }
        }
    }
    [BoolFlag(true)]
    private void ReadRow()
    {
        int num = this.ReadRowAttributes();
        // An empty row adds num rows under the default name ahzq to every column entry recorded so
        // far.
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            string text = this.context.ahzq;
            for (int i = 0; i < this.sheetContext.asmd.Count; i++)
            {
                Hashtable awim = ((ColumnGroup2)this.sheetContext.asmd[i]).awim;
                if (awim[text] != null)
                {
                    int num2 = (int)awim[text];
                    awim[text] = num2 + num;
                }
                else
                {
                    awim.Add(text, num);
                }
            }
            this.currentRow += num;
            return;
        }
        // Each row restarts the column cursor so cells are placed from column 0.
        this.currentColumn = -1;
        Hashtable hashtable = new Hashtable();
        this.reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            string text2 = this.reader.GetQualifiedName().ToLower();
            if (!(text2 == StringTable.xjd(-301261734)) && !(text2 == StringTable.xjd(-301333732)))
            {
                this.reader.SkipElementContent();
            }
            else
            {
                this.ReadCell(hashtable, num);
            }
        }
        // Once any row passes 255 columns, the limit becomes 1023 for all later rows of this
        // loader.
        if (this.currentColumn > this.columnLimit)
        {
            this.columnLimit = 1023;
        }
        if (hashtable.Count != 0)
        {
            string text3 = null;
            int num3 = 0;
            bool flag = false;
            // Columns after the last cell are counted under the same key ReadCell uses for
            // unstyled cells, e.g. a row ending at column 9 with limit 255 adds 246.
            if (this.currentColumn < this.columnLimit)
            {
                if (hashtable[StringTable.xjd(-301237466)] != null)
                {
                    int num2 = (int)hashtable[StringTable.xjd(-301237466)];
                    num2 += this.columnLimit - this.currentColumn;
                    hashtable[StringTable.xjd(-301237466)] = num2;
                }
                else
                {
                    hashtable.Add(StringTable.xjd(-301237466), this.columnLimit - this.currentColumn);
                }
            }
            IEnumerator enumerator = hashtable.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string text4 = (string)enumerator.Current;
                int num4 = (int)hashtable[text4];
                if (text4.ToLower() == StringTable.xjd(-301237466))
                {
                    // A row ending before definedColumnEnd also counts the gap plus one toward the
                    // default key.
                    if (this.currentColumn < this.definedColumnEnd)
                    {
                        num4 += this.definedColumnEnd - this.currentColumn + 1;
                    }
                    flag = true;
                }
                // Strictly greater counts win, so on a tie the key enumerated first is kept.
                if (num4 > num3)
                {
                    num3 = num4;
                    text3 = text4;
                }
            }
            // When no default key was counted, the winner is dropped unless it covers more than
            // columnLimit - currentColumn + 1 cells.
            if (!flag && this.currentColumn <= this.columnLimit && num3 <= this.columnLimit - this.currentColumn + 1)
            {
                text3 = null;
            }
            // Only a non-default winner is recorded, starting at the row after the cursor and
            // spanning num rows.
            if (text3 != null && text3.ToLower() != StringTable.xjd(-301237466))
            {
                RangeInfo2 item = new RangeInfo2
                {
                    StartIndex = this.currentRow + 1,
                    caww = num,
                    cawx = text3
                };
                this.sheetContext.asme.Add(item);
            }
        }
        this.currentRow += num;
    }
    [BoolFlag(true)]
    private int ReadRowAttributes()
    {
        // Before the first row, currentColumn still holds the end of the column declarations,
        // which is saved as definedColumnEnd.
        if (this.currentRow == -1)
        {
            this.definedColumnEnd = this.currentColumn;
        }
        string text = null;
        int num = 1;
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                string text2 = this.reader.GetQualifiedName().ToLower();
                if (!(text2 == StringTable.xjd(-301333610)))
                {
                    if (!(text2 == StringTable.xjd(-301333637)))
                    {
                        continue;
                    }
                    num = this.reader.ReadValueInt(0);
                }
                else
                {
                    text = this.reader.ReadValueString();
                }
            }
            this.reader.ResetToRoot();
        }
        if (text == null)
        {
            this.defaultRowCount += num;
        }
        else
        {
            RowFormat rowFormat = (RowFormat)this.context.ahze[text];
            // A missing format, or one whose height equals the current default cbnc(), counts as a
            // default row.
            if (rowFormat == null || rowFormat.uhb() == this.sheetContext.asmb.Cells.cbnc())
            {
                this.defaultRowCount += num;
            }
            else
            {
                if (this.rowStyleCounts[text] == null)
                {
                    this.rowStyleCounts.Add(text, num);
                }
                else
                {
                    int num2 = (int)this.rowStyleCounts[text];
                    this.rowStyleCounts[text] = num2 + num;
                }
            }
        }
        return num;
    }
    [BoolFlag(true)]
    private void ReadCell(Hashtable c, int e)
    {
        int num = 1;
        string text = null;
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                string text2 = this.reader.GetQualifiedName().ToLower();
                if (text2 == StringTable.xjd(-301333627))
                {
                    num = this.reader.ReadValueInt(0);
                }
                else if (text2 == StringTable.xjd(-301333610))
                {
                    text = this.reader.ReadValueString();
                }
            }
            this.reader.ResetToRoot();
        }
        this.reader.SkipElementContent();
        string text3 = text;
        // A missing style, or one matching the marker string ignoring case, is counted under the
        // shared default key.
        if (text == null || string.Compare(text, StringTable.xjd(-301094001), true) == 0)
        {
            text3 = StringTable.xjd(-301237466);
        }
        if (c[text3] != null)
        {
            int num2 = (int)c[text3];
            c[text3] = num2 + num;
        }
        else
        {
            c.Add(text3, num);
        }
        // Per-column counts are kept only while fewer than 1024 column entries exist.
        if (this.sheetContext.asmd.Count < 1024)
        {
            for (int i = 0; i < num; i++)
            {
                int num3 = this.currentColumn + i + 1;
                string awik = text;
                // An unstyled cell takes the style of the column entry at that index, falling back
                // to ahzq.
                if (text == null)
                {
                    ColumnGroup2 column = this.sheetContext.asmo(num3);
                    awik = ((column == null || column.awik == null) ? this.context.ahzq : column.awik);
                }
                ColumnGroup2 column2 = this.sheetContext.asml(num3, num - i);
                Hashtable awim = column2.awim;
                if (awim[awik] != null)
                {
                    int num4 = (int)awim[awik];
                    awim[awik] = num4 + e;
                }
                else
                {
                    awim.Add(awik, e);
                }
                // Skips the columns already covered by the returned entry; with num 4 and an entry
                // spanning 2, i jumps from 0 to 2, so the next step starts at the third column.
                i += column2.awii - 1;
            }
        }
        this.currentColumn += num;
    }
}
