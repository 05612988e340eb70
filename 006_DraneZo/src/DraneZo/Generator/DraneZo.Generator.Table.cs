namespace DraneZo.Generator {
    using System;
    using System.Data;
    using System.Collections;
    using System.Globalization;

    /// <summary>
    /// Represents a table paragraph. Use this class to create and operate with a table in PDF
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Table : Paragraph, ICloneable, ITableContent {
        private bool isFitToPage;
        internal bool isBrokenTable;
        private bool isFitHTML;
        private TextState holdTextState;
        public bool UseTOCasTargetList;
        internal int m_iColumns;
        private bool isNeedRepeating;
        private string strColStyle;
        private bool hasCaption;
        private float fCaptionWidth;
        private bool captionPlaceBelow;
        private EndNotePositioningType endNotePos;
        private bool isVerticalBroken;
        private bool isVerticalBrokenInSamePage;
        private bool isFirstRowRepeated;

        /// <summary>
        /// Flags addressed from slot 1, like the width list. SetColumnWidth marks slot columnNumber
        /// + 1 when a column width is set by hand.
        /// </summary>
        internal bool[] autoSizeColWidth = new bool[1024];
        internal Table.SpannedCell[,] m_aSpannedCells;
        internal int m_iRows;
        internal int m_iRowsNew;
        internal Paragraphs m_aRowHeadersStore;
        internal int RuleNum;
        /// <summary>
        /// Column widths in points, addressed from slot 1. getColumnsWidth reads slots 1 to size(),
        /// while the ColumnWidths setter and SetColumnWidth write slot column + 1. Both clone
        /// methods copy slots 1 to 255.
        /// </summary>
        private FloatList dblColWidths = new FloatList();
        private FloatList dblAltColWidths = new FloatList();

        private FloatList dblAdditionalColumnWidths = new FloatList();

        internal bool m_bAlteredLastRow;
        internal Table m_altSubtable;
        internal Table m_nextSubtable;
        internal bool m_bFirstPart = true;
        private int rptTitleRows;
        private bool isFixedTaleContentClip;

        private TextInfo rptTitleRowStyle;

        private bool isTitleRowWrapped;

        public BorderCornerStyle CornerStyle;

        internal bool isEmptyBorder;
        private BorderInfo border;
        private string m_strTitle;
        private int columnCount;
        internal bool isRelativeColumns;
        private Rows rows;
        internal Hashtable m_hashIds;
        private Table nestedInTable;
        private bool inCell;
        private Table subTable;
        private bool isInCellX;
        private AlignmentType tableAligment;
        private bool modified;
        private Section ownerSection;
        private Table m_originalTable;
        private HeaderFooter m_hf;
        private Table brokenTable;
        internal bool isEmptyDefaultBorder;
        private BorderInfo defaultCellBorder;
        private VerticalAlignmentType verticalAlignment;
        private string defaultCellWidth;
        private string m_importOption;
        private Color backgroundColor;
        private Text breakText;
        internal Rows m_brokenRows;
        internal bool isRudeCrop;
        internal Cells m_brokenCells;
        internal bool m_bHasFloatingBox;
        internal FloatingBox m_floatingBox;
        internal bool m_bIsRendered;
        internal bool m_bIsSplit;
        internal bool m_bIsMeasured;
        private bool isRowAtBottomShown;
        internal bool m_bIsInFloatingBox;
        internal bool m_bIsInHeader;
        internal bool m_bIsInFooter;
        internal bool m_bIsContinued;
        internal bool m_bHasBreakText;
        internal Text m_continueText;
        private bool isBrokenRow = true;
        private bool htmlTable = true;
        private bool isTableBroken = true;
        private bool isOriginalVerticalBrokenTable = true;
        /// <summary>
        /// Tolerance used for fitting to the page. It stays at this default of 10 unless
        /// setFitToPageTolerance receives a positive value.
        /// </summary>
        private int fitTableTolerance = 10;
        /// <summary>
        /// Holds -1 until FixedWidth is assigned. Both clone methods assign it from getContentWidth
        /// first and then overwrite it with this table's FixedWidth.
        /// </summary>
        private float fixedTableWidth = -1f;
        private ColumnAdjustmentType columnAdjustment = ColumnAdjustmentType.Customized;
        private TextInfo defaultCellTextInfo = new TextInfo();
        private MarginInfo defaultCellPadding = new MarginInfo();
        private ImageFileType repImgType = ImageFileType.Unknown;
        private bool isSingleHeaderShown = true;
        private bool isWordWrappedTable = true;

        /// <summary>
        /// Creates an empty table
        /// </summary>
        public Table() {
            // Rows is created and linked back to this table before anything else, because the
            // property setters used later (DefaultCellTextInfo, IsRowBroken, BackgroundColor) walk
            // it. This constructor writes the text-info field directly, so the setter does not run
            // here.
            this.Rows = new Rows();
            this.Rows.setTable(this);
            defaultCellTextInfo.indexedInTable(this);
        }

        /// <summary>
        /// Creates a table owned by the given section
        /// </summary>
        /// <param name="section">Owner section</param>
        public Table(Section section) {
            // Rows must exist before DefaultCellTextInfo is assigned two lines below, because that
            // setter walks every row. The new collection is empty, so the walk does nothing and
            // only the field changes.
            this.Rows = new Rows();
            setOwnerSection(section);
            this.Rows.setTable(this);
            // Takes a clone of the section's TextInfo as the default cell text info, then indexes
            // that copy to this table on the next line.
            DefaultCellTextInfo = section.TextInfo.Clone() as TextInfo;
            defaultCellTextInfo.indexedInTable(this);
        }

        /// <summary>
        /// Creates a table nested in the given cell
        /// </summary>
        /// <param name="cell">Parent cell</param>
        public Table(Cell cell) {
            // The nested table is first linked to its parent cell and given an empty Rows
            // collection. It then takes clones of the parent table's default border and default
            // text info.
            this.Rows = new Rows();
            setParentCell(cell);
            this.Rows.setTable(this);
            // The border is copied only when the parent table has one; otherwise this table keeps
            // a null default border and isEmptyDefaultBorder stays false.
            if (cell.getRow().getTable().DefaultCellBorder != null) {
                DefaultCellBorder = cell.getRow().getTable().DefaultCellBorder.Clone() as BorderInfo;
            }

            // Reading the parent's DefaultCellTextInfo runs its getter, which resets the parent
            // object's table index and column index to -1 before this table clones it.
            DefaultCellTextInfo = cell.getRow().getTable().DefaultCellTextInfo.Clone() as TextInfo;
            defaultCellTextInfo.indexedInTable(this);
        }

        private static CultureInfo invariantCulture = new CultureInfo(string.Empty);

        /// <summary>
        /// Indicates whether fit the table to page or not
        /// </summary>
        public bool IsFitToPage {
            get {
                return isFitToPage;
            }
            set {
                isFitToPage = value;
            }
        }

        /// <summary>
        /// Reads isFitHTML, which is a separate flag from IsFitToPage. getColumnAdjustment looks
        /// only at IsFitToPage and never reads this flag.
        /// </summary>
        internal bool isfit() {
            return isFitHTML;
        }

        internal void setIsFit(bool a) {
            isFitHTML = a;
        }

        /// <summary>
        /// When IsFitToPage is set, column adjustment comes from a new FitToPageCell built on this
        /// table; otherwise the base Paragraph implementation decides.
        /// </summary>
        internal override ICell getColumnAdjustment() {
            if (IsFitToPage) {
                return new FitToPageCell(this);
            }

            return base.getColumnAdjustment();
        }

        internal TextState getHoldState() {
            return holdTextState;
        }

        internal void setHoldState(TextState a) {
            holdTextState = a;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy. The ColumnWidths setter, SetColumnWidth,
        /// getColumnsWidth and both clone methods all read or write through this reference.
        /// </summary>
        internal FloatList getColumnWidths() {
            return dblColWidths;
        }

        internal void setColumnWidths(FloatList a) {
            dblColWidths = a;
        }

        /// <summary>
        /// Indicates whether need page break after the table
        /// </summary>
        public bool IsNeedRepeating {
            get {
                return isNeedRepeating;
            }

            set {
                isNeedRepeating = value;
            }
        }

        /// <summary>
        /// Returns false for a missing or empty row collection. Otherwise it returns true only if
        /// every row reports that it can fit, and it stops at the first row that cannot.
        /// </summary>
        internal bool canFitinSinglePageWhenSplitting() {
            if (Rows == null || Rows.Count == 0) {
                return false;
            }

            foreach (Row b in Rows) {
                if (b.canFitinSinglePageWhenSplitting() == false) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Column widths in a table
        /// </summary>
        public string ColumnWidths {
            get {
                return strColStyle;
            }

            set {
                string[] a;
                int b, c;

                // A null value throws NullReferenceException at Trim. The trimmed text is stored
                // before any parsing, so the getter returns it even when no widths are produced
                // from it.
                string d = value.Trim();
                strColStyle = d;

                // An empty or all-whitespace string stores the empty text and leaves the current
                // width list untouched.
                if (d == String.Empty) {
                    return;
                }

                char[] g = new char[2] { ' ', '\t' };

                // Splitting on single spaces and tabs produces an empty token for every extra
                // separator in a run. For example, '100  50' splits into '100', '' and '50'.
                a = d.Split(g);

                // --- also trim empty stuff
                int e = 0;

                // Counts the empty tokens so that a compacted array of the right length can be
                // allocated.
                for (int f = 0; f < a.Length; f++) {
                    if (a[f].Length == 0) {
                        e++;
                    }
                }

                if (e > 0)         // create a new trimmed array
                {
                    string[] h;
                    int i;

                    // The new array holds only the non-empty tokens, in their original order. For
                    // example, '100', '' and '50' become '100' and '50', so j becomes 2.
                    h = new string[a.Length - e];

                    i = 0;

                    for (b = 0; b < a.Length; b++) {
                        if (a[b].Length > 0) {
                            h[i] = a[b];
                            i++;
                        }
                    }

                    a = h;
                }

                int j = a.Length;
                // --- done trimming

                if (j > 0) {
                    // A new list replaces the old one and is sized to the token count. Any earlier
                    // widths, including those set through SetColumnWidth, are dropped.
                    setColumnWidths(new FloatList());
                    getColumnWidths().setSize(j);
                    // If a '%' appears anywhere in the string, no token is converted and the new
                    // list keeps only what setSize gave it. Otherwise each token goes through
                    // UnitConverter.toPoints into slot c + 1, so '100 50' fills slots 1 and 2.
                    if (-1 == d.IndexOf('%')) {
                        for (c = 0; c < j; c++) {
                            getColumnWidths()[(c + 1)] = UnitConverter.toPoints(a[c]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Return the total width of the table
        /// </summary>
        /// <returns>Total width of the table</returns>
        internal float getColumnsWidth() {
            // Adds slots 1 to size() of the width list. For example, slots holding 100 and 50 with
            // size 2 give 150. A null list gives 0.
            float a = 0.0f;

            if (getColumnWidths() != null) {
                for (int b = 0; b < getColumnWidths().size(); b++) {
                    a += getColumnWidths()[(b + 1)];
                }
            }

            return a;
        }

        internal FloatList getAltColWidths() {
            return dblAltColWidths;
        }

        internal void setAltColWidths(FloatList a) {
            dblAltColWidths = a;
        }

        internal FloatList getAdditionalColumnWidths() {
            return dblAdditionalColumnWidths;
        }

        internal void setAdditionalColumnWidths(FloatList a) {
            dblAdditionalColumnWidths = a;
        }

        internal bool hasCaptions() {
            return hasCaption;
        }

        internal void setHasCaptions(bool a) {
            hasCaption = a;
        }

        internal float getCaptionWidth() {
            return fCaptionWidth;
        }

        internal void setCaptionWidth(float a) {
            fCaptionWidth = a;
        }

        internal bool isCaptionPlaceBelow() {
            return captionPlaceBelow;
        }

        internal void setCaptionPlaceBelow(bool a) {
            captionPlaceBelow = a;
        }

        internal EndNotePositioningType getNotePositioning() {
            return endNotePos;
        }

        internal void setNotePositioning(EndNotePositioningType a) {
            endNotePos = a;
        }

        /// <summary>
        /// Indicates whether row is broken
        /// </summary>
        public bool IsRowBroken {
            get {
                return isBrokenRow;
            }

            // Stores the flag and copies it to every row currently in Rows. Rows added later are
            // not updated by this setter.
            set {
                isBrokenRow = value;
                for (int i = 0; i < Rows.Count; i++) {
                    Rows[i].IsBroken = value;
                }
            }
        }

        /// <summary>
        /// Clone uses this flag, not IsRowBroken, as the IsRowBroken value of the cloned table.
        /// </summary>
        internal bool isHTMLTable() {
            return htmlTable;
        }

        internal void setIsHTMLTable(bool a) {
            htmlTable = a;
        }

        /// <summary>
        /// Indicates whether table is broken
        /// </summary>
        public bool IsBroken {
            get {
                return isTableBroken;
            }

            set {
                isTableBroken = value;
            }
        }

        /// <summary>
        /// Indicates where table is broken verticaly
        /// </summary>
        public bool IsVerticalBroken {
            get {
                return isVerticalBroken;
            }

            set {
                isVerticalBroken = value;
            }
        }

        /// <summary>
        /// Indicates whether the row is the original broken table or not
        /// </summary>
        public bool IsOriginalVerticalBrokenTable {
            get {
                return isOriginalVerticalBrokenTable;
            }

            set {
                isOriginalVerticalBrokenTable = value;
            }
        }

        /// <summary>
        /// Indicates whether is vertical table is in the same page
        /// </summary>
        public bool IsVerticalBrokenInSamePage {
            get {
                return isVerticalBrokenInSamePage;
            }

            set {
                isVerticalBrokenInSamePage = value;
            }
        }

        /// <summary>
        /// Indicates is first row repeated
        /// </summary>
        public bool IsFirstRowRepeated {
            get {
                return isFirstRowRepeated;
            }

            set {
                isFirstRowRepeated = value;
            }
        }

        internal int getFitToPageTolerance() {
            return fitTableTolerance;
        }

        /// <summary>
        /// Values of zero or below are ignored, and the previous tolerance is kept.
        /// </summary>
        internal void setFitToPageTolerance(int a) {
            if (a > 0) {
                fitTableTolerance = a;
            }
        }

        /// <summary>
        /// Count of repeating rows
        /// </summary>
        public int RepeatingRows {
            get {
                return rptTitleRows;
            }

            set {
                rptTitleRows = value;
            }
        }

        /// <summary>
        /// Indicates fixed row size
        /// </summary>
        public bool IsFixedRowHeightContentClip {
            get {
                return isFixedTaleContentClip;
            }

            set {
                isFixedTaleContentClip = value;
            }
        }

        internal bool isTitleRowWrapping() {
            return isTitleRowWrapped;
        }

        internal void setIsTitleRowWrapping(bool a) {
            isTitleRowWrapped = a;
        }

        /// <summary>
        /// Text style kept for the repeated title rows. Only this property reads or writes it in
        /// this class.
        /// </summary>
        public TextInfo RepeatingRowStyle {
            get {
                return rptTitleRowStyle;
            }

            set {
                rptTitleRowStyle = value;
            }
        }

        /// <summary>
        /// Border information
        /// </summary>
        public BorderInfo Border {
            get {
                return border;
            }

            // Setting Border marks isEmptyBorder as true whatever the value, null included.
            set {
                border = value;
                isEmptyBorder = true;
            }
        }

        /// <summary>
        /// Table title
        /// </summary>
        public string Title {
            get {
                return m_strTitle;
            }

            set {
                m_strTitle = value;
            }
        }

        /// <summary>
        /// Column count used as the bound check in SetColumnTextInfo and the two width
        /// measurements, and as the clamp limit in the format methods. SetColumnWidth can raise it.
        /// </summary>
        internal int getColumnCount() {
            return columnCount;
        }

        internal void setColumnCount(int a) {
            columnCount = a;
        }

        internal bool isRelativeColumnWidths() {
            return isRelativeColumns;
        }

        internal void setIsRelativeColumnWidths(bool a) {
            isRelativeColumns = a;
        }

        /// <summary>
        /// Table rows
        /// </summary>
        public Rows Rows {
            get {
                return rows;
            }

            set {
                rows = value;
            }
        }

        internal Table getNestedInTable() {
            return nestedInTable;
        }

        internal void setNestedInTable(Table a) {
            nestedInTable = a;
        }

        internal bool isNestedInCell() {
            return inCell;
        }

        internal void setIsNestedInCell(bool a) {
            inCell = a;
        }

        /// <summary>
        /// Reads the field subTable, which setParentTable writes. It is a separate field from
        /// nestedInTable, used by getNestedInTable.
        /// </summary>
        internal Table getParentTable() {
            return subTable;
        }

        internal void setParentTable(Table a) {
            subTable = a;
        }

        /// <summary>
        /// Reads isInCellX, which is independent of the inCell flag behind isNestedInCell; setting
        /// one leaves the other unchanged.
        /// </summary>
        internal bool isNested() {
            return isInCellX;
        }

        internal void setIsNested(bool a) {
            isInCellX = a;
        }

        /// <summary>
        /// Fixed table width
        /// </summary>
        public float FixedWidth {
            get {
                return fixedTableWidth;
            }

            set {
                fixedTableWidth = value;
            }
        }

        /// <summary>
        /// The table positioning type
        /// </summary>
        public AlignmentType Alignment {
            get {
                return tableAligment;
            }

            set {
                tableAligment = value;
            }
        }

        /// <summary>
        /// Specifies the positioning type of the column
        /// </summary>
        public ColumnAdjustmentType ColumnAdjustment {
            get {
                return columnAdjustment;
            }

            set {
                columnAdjustment = value;
            }
        }

        internal bool isModified() {
            return modified;
        }

        internal void setIsModified(bool a) {
            modified = a;
        }

        internal Section getOwnerSection() {
            return ownerSection;
        }

        internal void setOwnerSection(Section a) {
            ownerSection = a;
        }

        internal Table getOriginalTable() {
            return m_originalTable;
        }

        internal void setOriginalTable(Table a) {
            m_originalTable = a;
        }

        internal HeaderFooter getHeaderFooter() {
            return m_hf;
        }

        internal void setHeaderFooter(HeaderFooter a) {
            m_hf = a;
        }

        internal Table getBrokenTarget() {
            return brokenTable;
        }

        internal void setBrokenTarget(Table a) {
            brokenTable = a;
        }

        /// <summary>
        /// Default cell border
        /// </summary>
        public BorderInfo DefaultCellBorder {
            get {
                return defaultCellBorder;
            }

            // Setting DefaultCellBorder marks isEmptyDefaultBorder as true whatever the value,
            // null included.
            set {
                defaultCellBorder = value;
                isEmptyDefaultBorder = true;
            }
        }

        /// <summary>
        /// Default cell text information
        /// </summary>
        public TextInfo DefaultCellTextInfo {
            get {
                // Every read clears the table index and column index on the stored object to -1
                // before returning it, so callers receive it with both indexes reset.
                defaultCellTextInfo.indexedInTable(-1);
                defaultCellTextInfo.setColumnIndex(-1);
                return defaultCellTextInfo;
            }

            set {
                defaultCellTextInfo = value;
                // Each existing row and each of its cells receives its own clone of the new value,
                // indexed to this table. Rows added later are not touched by this setter. If Rows
                // were null the foreach would throw, which is why the constructors create Rows
                // first.
                foreach (Row row in this.Rows) {
                    row.DefaultCellTextInfo = defaultCellTextInfo.Clone() as TextInfo;
                    row.DefaultCellTextInfo.indexedInTable(this);
                    foreach (Cell cell in row.Cells) {
                        cell.DefaultCellTextInfo = defaultCellTextInfo.Clone() as TextInfo;
                        cell.DefaultCellTextInfo.indexedInTable(this);
                    }
                }
            }
        }

        /// <summary>
        /// Default cell vertical alignment
        /// </summary>
        public VerticalAlignmentType VerticalAlignment {
            get {
                return verticalAlignment;
            }

            set {
                verticalAlignment = value;
            }
        }

        /// <summary>
        /// Default cell padding
        /// </summary>
        public MarginInfo DefaultCellPadding {
            get {
                return defaultCellPadding;
            }

            set {
                defaultCellPadding = value;
            }
        }

        /// <summary>
        /// Default cell width
        /// </summary>
        public string DefaultColumnWidth {
            get {
                return defaultCellWidth;
            }

            set {
                defaultCellWidth = value;
            }
        }

        internal string getImportOption() {
            return m_importOption;
        }

        internal void setImportOption(string a) {
            m_importOption = a;
        }

        internal ImageFileType getRepType() {
            return repImgType;
        }

        internal void setRepType(ImageFileType a) {
            repImgType = a;
        }

        /// <summary>
        /// Import string array into the table
        /// </summary>
        /// <param name="stringArray">string[] - string array to import</param>
        /// <param name="firstRow">start inserting array data from this row</param>
        /// <param name="firstColumn">start inserting array data from this column</param>
        /// <param name="isLeftColumnsFilled">Indicate whether the leftColumns are filled by new content</param>
        public void ImportArray(string[] stringArray, int firstRow, byte firstColumn, bool isLeftColumnsFilled) {
            // Passes the array and the start position to TableImporter.importData unchanged.
            TableImporter.importData(this, stringArray, firstRow, firstColumn, isLeftColumnsFilled);
        }

        /// <summary>
        /// Import integer array into the table
        /// </summary>
        /// <param name="intArray">integer array to import</param>
        /// <param name="firstRow">start inserting array data from this row</param>
        /// <param name="firstColumn">start inserting array data from this column</param>
        /// <param name="isLeftColumnsFilled">Indicate whether the leftColumns are filled by new content</param>
        public void ImportArray(int[] intArray, int firstRow, byte firstColumn, bool isLeftColumnsFilled) {
            // Boxes each int into an object array and hands that to TableImporter.importData. A
            // null array throws at Length before anything is imported.
            object[] a = new object[intArray.Length];
            for (int i = 0; i < a.Length; i++) {
                a[i] = intArray[i];
            }

            TableImporter.importData(this, a, firstRow, firstColumn, isLeftColumnsFilled);
        }

        /// <summary>
        /// Import double array into the table
        /// </summary>
        /// <param name="doubleArray">double array to import</param>
        /// <param name="firstRow">start inserting array data from this row</param>
        /// <param name="firstColumn">start inserting array data from this column</param>
        /// <param name="isLeftColumnsFilled">Indicate whether the leftColumns are filled by new content</param>
        public void ImportArray(double[] doubleArray, int firstRow, byte firstColumn, bool isLeftColumnsFilled) {
            // Boxes each double the same way as the int overload, then delegates to
            // TableImporter.importData.
            object[] a = new object[doubleArray.Length];
            for (int i = 0; i < a.Length; i++) {
                a[i] = doubleArray[i];
            }

            TableImporter.importData(this, a, firstRow, firstColumn, isLeftColumnsFilled);
        }

        /// <summary>
        /// Import object array into the table
        /// </summary>
        /// <param name="objArray">object array to import</param>
        /// <param name="firstRow">start inserting array data from this row</param>
        /// <param name="firstColumn">start inserting array data from this column</param>
        /// <param name="isLeftColumnsFilled">Indicate whether the leftColumns are filled by new content</param>
        public void ImportArray(object[] objArray, int firstRow, byte firstColumn, bool isLeftColumnsFilled) {
            TableImporter.importData(this, objArray, firstRow, firstColumn, isLeftColumnsFilled);
        }

        /// <summary>
        /// Import datatable into the table
        /// </summary>
        /// <param name="dataTable">data table</param>
        /// <param name="isFieldNameShown">Indicate whether include column title</param>
        /// <param name="firstRow">table first row to import datatable</param>
        /// <param name="firstColumn">table first column to import datatable</param>
        public void ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, byte firstColumn) {
            // Imports with no practical row limit (Int32.MaxValue) and a limit of 256 columns.
            TableImporter.importData(this, dataTable, isFieldNameShown, firstRow, firstColumn, Int32.MaxValue, 256);
        }

        /// <summary>
        /// Import datatable into the table
        /// </summary>
        /// <param name="dataTable">data table</param>
        /// <param name="isFieldNameShown">Indicate whether include column title</param>
        /// <param name="firstRow">table first row to import datatable</param>
        /// <param name="firstColumn">table first column to import datatable</param>
        /// <param name="maxRows">maximum rows to import</param>
        /// <param name="maxColumns">maximum columns to import</param>
        public void ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, byte firstColumn, int maxRows, int maxColumns) {
            TableImporter.importData(this, dataTable, isFieldNameShown, firstRow, firstColumn, maxRows, maxColumns);
        }

        /// <summary>
        /// Import datatable into the table
        /// </summary>
        /// <param name="dataTable">data table</param>
        /// <param name="isFieldNameShown">Indicate whether include column title</param>
        /// <param name="firstRow">table first row to import datatable</param>
        /// <param name="firstColumn">table first column to import datatable</param>
        /// <param name="dataRowIndex">The array of rows that need to be import(index is zero-based)</param>
        /// <param name="dataColumnIndex">The array of columns that need to be import(index is zero-based)</param>
        public void ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, byte firstColumn, int[] dataRowIndex, int[] dataColumnIndex) {
            TableImporter.importData(this, dataTable, isFieldNameShown, firstRow, firstColumn, dataRowIndex, dataColumnIndex);
        }

        /// <summary>
        /// Import dataview into the table
        /// </summary>
        /// <param name="dataView">data view</param>
        /// <param name="isFieldNameShown">Indicate whether include column title</param>
        /// <param name="firstRow">table first row to import dataview</param>
        /// <param name="firstColumn">table first column to import dataview</param>
        /// <param name="maxRows">maximum rows to import</param>
        /// <param name="maxColumns">maximum columns to import</param>
        public void ImportDataView(DataView dataView, bool isFieldNameShown, int firstRow, byte firstColumn, int maxRows, int maxColumns) {
            TableImporter.importData(this, dataView, isFieldNameShown, firstRow, firstColumn, maxRows, maxColumns);
        }

        /// <summary>
        /// Indicate whether a header will be shown or not when the table is corss multiple pages
        /// </summary>
        public bool IsSingleHeaderShown {
            get {
                return isSingleHeaderShown;
            }

            set {
                isSingleHeaderShown = value;
            }
        }

        /// <summary>
        /// Background color
        /// </summary>
        public Color BackgroundColor {
            get {
                return backgroundColor;
            }

            // Stores the color, then gives each cell of each existing row its own copy made with
            // value.copy(). Rows or cells added later are not updated by this setter.
            set {
                backgroundColor = value;

                if (this.Rows != null && this.Rows.Count > 0) {
                    foreach (Row tmpRow in this.Rows) {
                        if (tmpRow.Cells != null && tmpRow.Cells.Count > 0) {
                            foreach (Cell td in tmpRow.Cells) {
                                td.BackgroundColor = value.copy() as Color;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text used for word or character wrapping
        /// </summary>
        public Text BreakText {
            get {
                return breakText;
            }

            set {
                breakText = value;
            }
        }

        /// <summary>
        /// Clone a new Table object
        /// </summary>
        /// <returns>Cloned Table object</returns>
        public object Clone() {
            // Builds a table with the same settings and column widths but no rows: new Table()
            // starts with an empty Rows collection, and nothing here adds to it. The clone shares
            // this table's parent cell and gets an ID with a suffix appended.
            Table clonedTable = new Table();

            if (Border != null) {
                clonedTable.Border = Border.Clone() as BorderInfo;
            }

            clonedTable.IsNeedRepeating = IsNeedRepeating;
            clonedTable.Alignment = this.Alignment;
            clonedTable.m_iColumns = m_iColumns;
            clonedTable.PositioningType = PositioningType;
            clonedTable.ReferenceParagraphID = ReferenceParagraphID;
            clonedTable.Left = Left;
            clonedTable.Top = Top;
            clonedTable.setColumnCount(getColumnCount());
            // The width list is sized to the column count first. If the ColumnWidths string is
            // set, assigning it reparses it and, for a non-empty string, replaces this list. The
            // loop below then overwrites the slots with this table's values.
            clonedTable.setColumnWidths(new FloatList());
            clonedTable.getColumnWidths().setSize(getColumnCount());

            if (ColumnWidths != null) {
                clonedTable.ColumnWidths = ColumnWidths;
            }

            // Copies slots 1 to 255. The only early exit is at slot 100 when slots 100 and 101 are
            // both zero, so copying stops there in that case.
            for (int i = 1; i < 256; i++) {
                clonedTable.getColumnWidths()[i] = getColumnWidths()[i];
                if ((i == 100) && (getColumnWidths()[i] == 0.0f) && (getColumnWidths()[(i + 1)] == 0.0f)) {
                    break;
                }
            }

            clonedTable.Margin = Margin.Clone() as MarginInfo;
            // The clone has no rows yet, so the BackgroundColor setter only stores the copied
            // color.
            if (BackgroundColor != null) {
                clonedTable.BackgroundColor = BackgroundColor.copy() as Color;
            }

            clonedTable.IsDisabled = IsDisabled;
            // Without a bracing state, the clone's top margin is set to 0. With one, the clone's
            // bottom margin is taken from the bracing state's bottom margin.
            if (getBracingState() == null) {
                clonedTable.Margin.Top = 0;
            } else {
                clonedTable.Margin.Bottom = getBracingState().getMargin().Bottom;
            }

            // FixedWidth is assigned twice. The later assignment copies this table's FixedWidth,
            // so the content width reaches the clone only through setContentWidth.
            clonedTable.FixedWidth = getContentWidth();

            clonedTable.setContentWidth(getContentWidth());

            // IsRowBroken is taken from the HTML table flag. With no rows in the clone, its setter
            // only stores the value.
            clonedTable.IsRowBroken = isHTMLTable();
            clonedTable.setColumnAdjustment(getColumnAdjustment());
            clonedTable.setIsAutoFit(isAutoFit());
            clonedTable.setKeepWidth(isKeepWidth());
            clonedTable.FixedWidth = FixedWidth;
            clonedTable.IsVerticalBroken = IsVerticalBroken;
            clonedTable.IsEmptyRowAtBottomShown = IsEmptyRowAtBottomShown;
            clonedTable.isRelativeColumns = isRelativeColumns;
            clonedTable.isRudeCrop = isRudeCrop;
            clonedTable.IsBroken = IsBroken;
            clonedTable.IsFirstRowRepeated = IsFirstRowRepeated;
            if (DefaultCellBorder != null) {
                clonedTable.DefaultCellBorder = DefaultCellBorder.Clone() as BorderInfo;
            }

            if (DefaultCellPadding != null) {
                clonedTable.DefaultCellPadding = DefaultCellPadding.Clone() as MarginInfo;
            }

            clonedTable.DefaultCellTextInfo = DefaultCellTextInfo.Clone() as TextInfo;
            clonedTable.IsFirstParagraph = IsFirstParagraph;
            clonedTable.ColumnAdjustment = this.ColumnAdjustment;
            // The clone's ID is this ID followed by a suffix read from StringResources, so it
            // differs from the source ID. CompleteClone keeps the ID unchanged.
            if (ID != null) {
                clonedTable.ID = ID + StringResources.get(1640801694);
            }

            clonedTable.IsKeptTogether = IsKeptTogether;
            clonedTable.IsKeptWithNext = IsKeptWithNext;
            clonedTable.setIsRelativeColumnWidths(isRelativeColumnWidths());
            clonedTable.IsInList = IsInList;
            clonedTable.RepeatingRows = RepeatingRows;
            clonedTable.setParentCell(getParentCell());
            clonedTable.UseTOCasTargetList = UseTOCasTargetList;
            return clonedTable;
        }

        /// <summary>
        /// Clone a complete new Table object
        /// </summary>
        /// <returns>Cloned table object</returns>
        public override object CompleteClone() {
            // Copies the same settings as Clone, with these differences: the ID is kept unchanged,
            // IsRowBroken comes from IsRowBroken, and rows and BreakText are deep-copied.
            // m_iColumns, isRudeCrop and the parent cell are not copied.
            Table clonedTable = new Table();
            if (Border != null) {
                clonedTable.Border = Border.Clone() as BorderInfo;
            }

            clonedTable.IsNeedRepeating = IsNeedRepeating;
            clonedTable.PositioningType = PositioningType;
            clonedTable.ReferenceParagraphID = ReferenceParagraphID;
            clonedTable.Left = Left;
            clonedTable.Top = Top;
            clonedTable.setColumnCount(getColumnCount());
            // Column widths are copied the same way as in Clone: sized to the column count,
            // optionally reparsed from the ColumnWidths string, then overwritten from slots 1 to
            // 255.
            clonedTable.setColumnWidths(new FloatList());
            clonedTable.getColumnWidths().setSize(getColumnCount());
            if (ColumnWidths != null) {
                clonedTable.ColumnWidths = ColumnWidths;
            }

            for (int i = 1; i < 256; i++) {
                clonedTable.getColumnWidths()[i] = getColumnWidths()[i];
                if ((i == 100) && (getColumnWidths()[i] == 0.0f) && (getColumnWidths()[(i + 1)] == 0.0f)) {
                    break;
                }
            }

            clonedTable.Margin = Margin.Clone() as MarginInfo;
            if (BackgroundColor != null) {
                // Like IsRowBroken and DefaultCellTextInfo below, the background color is set
                // before any rows are added. Each setter finds an empty collection, so the cloned
                // rows keep the values produced by Row.CompleteClone.
                clonedTable.BackgroundColor = BackgroundColor.copy() as Color;
            }

            if (getBracingState() == null) {
                clonedTable.Margin.Top = 0;
            } else {
                clonedTable.Margin.Bottom = getBracingState().getMargin().Bottom;
            }

            clonedTable.FixedWidth = getContentWidth();

            clonedTable.setContentWidth(getContentWidth());
            clonedTable.IsEmptyRowAtBottomShown = IsEmptyRowAtBottomShown;
            clonedTable.IsDisabled = IsDisabled;
            clonedTable.IsRowBroken = IsRowBroken;
            clonedTable.Alignment = this.Alignment;
            clonedTable.IsBroken = IsBroken;
            clonedTable.IsFirstRowRepeated = IsFirstRowRepeated;
            clonedTable.IsVerticalBroken = IsVerticalBroken;

            clonedTable.isRelativeColumns = isRelativeColumns;
            if (DefaultCellBorder != null) {
                clonedTable.DefaultCellBorder = DefaultCellBorder.Clone() as BorderInfo;
            }

            if (DefaultCellPadding != null) {
                clonedTable.DefaultCellPadding = DefaultCellPadding.Clone() as MarginInfo;
            }

            clonedTable.DefaultCellTextInfo = DefaultCellTextInfo.Clone() as TextInfo;
            clonedTable.IsFirstParagraph = IsFirstParagraph;
            clonedTable.ColumnAdjustment = this.ColumnAdjustment;
            clonedTable.setColumnAdjustment(getColumnAdjustment());
            clonedTable.setIsAutoFit(isAutoFit());
            clonedTable.setKeepWidth(isKeepWidth());
            clonedTable.FixedWidth = FixedWidth;
            clonedTable.IsKeptTogether = IsKeptTogether;
            clonedTable.IsKeptWithNext = IsKeptWithNext;
            clonedTable.setIsRelativeColumnWidths(isRelativeColumnWidths());
            if (ID != null) {
                clonedTable.ID = ID;
            }

            // A fresh Rows collection linked to the clone replaces the one from the constructor.
            // Each row is deep-copied by Row.CompleteClone and added in the same order. If Rows is
            // null, the clone keeps the empty collection from its constructor.
            if (this.Rows != null) {
                clonedTable.Rows = new Rows();
                clonedTable.Rows.setTable(clonedTable);
                foreach (Row tmpRow in this.Rows) {
                    Row clonedRow = tmpRow.CompleteClone() as Row;
                    clonedTable.Rows.Add(clonedRow);
                }
            }

            clonedTable.IsInList = IsInList;
            clonedTable.RepeatingRows = RepeatingRows;
            // BreakText is deep-copied here only; Clone does not copy it.
            if (BreakText != null) {
                clonedTable.BreakText = (Text)BreakText.CompleteClone();
            }

            clonedTable.UseTOCasTargetList = UseTOCasTargetList;
            return clonedTable;
        }

        /// <summary>
        /// Set the textInfo for the paragraph object in the specific column
        /// </summary>
        /// <param name="columnNumber">column number</param>
        /// <param name="textInfo">text info for each paragraph object</param>
        public void SetColumnTextInfo(int columnNumber, TextInfo textInfo) {
            // A column number at or beyond the column count throws. The message is built from
            // resource strings, with the table ID appended when it is set.
            if (columnNumber >= getColumnCount()) {
                throw new System.ApplicationException(StringResources.get(1640736795) + ((ID == null) ? String.Empty : (StringResources.get(1640736982) + ID)));
            }

            // columnNumber is used as a position in each row's Cells list and is not adjusted for
            // column spans. Rows with too few cells are skipped. For example, columnNumber 2 on a
            // row with spans [2,1,1] picks the third cell, which covers table column 3.
            for (int i = 0; i < this.Rows.Count; i++) {
                if (Rows[i].Cells.Count > columnNumber) {
                    Cell cell = Rows[i].Cells[columnNumber] as Cell;
                    cell.DefaultCellTextInfo = textInfo.Clone() as TextInfo;
                }
            }
        }

        /// <summary>
        /// Return the min column width
        /// </summary>
        /// <param name="pdf">Pdf object</param>
        /// <param name="columnNumber">Column number</param>
        /// <returns>Min width of the specific column</returns>
        public float GetMinColumnWidth(Pdf pdf, int columnNumber) {
            if (columnNumber >= getColumnCount()) {
                throw new System.ApplicationException(StringResources.get(1640736958) + ((ID == null) ? String.Empty : (StringResources.get(1640736982) + ID)));
            }

            // define a whitespace char set to split cell text and find the greatest fragment
            char[] separators = new char[2] { ' ', '\t' };
            float wlen = 0;
            float max = 0;
            // minCellWidth is not reset between rows. Each row's fitWidth therefore starts from
            // the widest token found in this row or any earlier row, plus this row's own padding
            // and borders.
            float minCellWidth = 0;
            float maxWidth = 0;
            int spannedTo;

            float fitWidth;

            // Each row is measured at the cell that covers columnNumber. Rows that have no cells
            // are skipped.
            for (int j = 0; j < this.Rows.Count; j++) {
                Row tmpRow = this.Rows[j];
                spannedTo = 0;
                int lastCell = 0;
                if (tmpRow.Cells.Count == 0) {
                    continue;
                }

                // Finds the covering cell by adding spans until the total passes columnNumber. For
                // example, with spans [1,2,1] and columnNumber 1, index 0 brings spannedTo to 1
                // and index 1 brings it to 3. Index 2 then sees 3 > 1 and stops, leaving lastCell
                // at 1. If the row runs out first, lastCell is its last cell.
                for (int colIndex = 0; colIndex < tmpRow.Cells.Count; colIndex++) {
                    Cell tmpColspanCell = tmpRow.Cells[colIndex];
                    if (spannedTo > columnNumber) {
                        break;
                    }

                    spannedTo += tmpColspanCell.ColumnsSpan;
                    lastCell = colIndex;
                }

                // max is reset per row here, and again per segment below, so it holds only the
                // widest token of the current segment.
                max = 0;
                Cell curCell = tmpRow.Cells[lastCell];

                foreach (Paragraph para in curCell.Paragraphs) {
                    if (para is Text) {
                        Text txt = para as Text;
                        foreach (Segment seg in txt.Segments) {
                            // Segments with no content, and segments that carry an inline
                            // paragraph, are left out of the minimum.
                            if (seg.Content != null && seg.InlineParagraph == null) {
                                string[] tokens;
                                // Splitting on spaces and tabs makes the minimum the widest single
                                // token rather than the whole line.
                                tokens = seg.Content.Split(separators);
                                max = 0;
                                // minimum width of column
                                for (int k = 0; k < tokens.Length; k++) {
                                    // we calculate width of every string
                                    if (seg.TextInfo.IsRightToLeft || txt.TextInfo.IsRightToLeft) {
                                        // Right-to-left text is converted first, and the converted
                                        // text read from RightToLeftConverter.result is what gets
                                        // measured.
                                        RightToLeftConverter.convert(tokens[k], false);
                                        // Both margins together are divided by the column span.
                                        wlen = pdf.GetStringWidth(RightToLeftConverter.result, seg.TextInfo) + (txt.Margin.Left + txt.Margin.Right) / curCell.ColumnsSpan;
                                    } else {
                                        // For example, if a token measures 28, the text margins
                                        // are 3 and 3, and the cell spans 2 columns, the width is
                                        // 28 + 6 / 2 = 31.
                                        wlen = pdf.GetStringWidth(tokens[k], seg.TextInfo) + (txt.Margin.Left + txt.Margin.Right) / curCell.ColumnsSpan;
                                    }

                                    if (wlen > max) {
                                        max = wlen;
                                    }
                                }

                                if (max > minCellWidth) {
                                    minCellWidth = max;
                                }
                            }
                        }
                    } else if (para is Table) {
                        // A nested table contributes its whole width, as returned by
                        // TableHelper.getTableWidth.
                        Table tp;
                        tp = para as Table;
                        max = TableHelper.getTableWidth(tp);
                        if (max > minCellWidth) {
                            minCellWidth = max;
                        }
                    }
                }

                // Cell padding and the left and right border line widths are added to the content
                // minimum. Missing padding or a missing border side adds nothing.
                fitWidth = minCellWidth;
                if (curCell.Padding != null) {
                    fitWidth += curCell.Padding.Left + curCell.Padding.Right;
                }

                if (curCell.Border != null) {
                    if (curCell.Border.Left != null) {
                        fitWidth += curCell.Border.Left.LineWidth;
                    }

                    if (curCell.Border.Right != null) {
                        fitWidth += curCell.Border.Right.LineWidth;
                    }
                }

                // set global column width if required
                if (fitWidth > maxWidth) {
                    maxWidth = fitWidth;
                }
            }

            // One point is added to the widest row result. Rows without cells add nothing, so a
            // table with no cells returns 1.
            return maxWidth + 1.0f;
        }

        /// <summary>
        /// Return the max column width
        /// </summary>
        /// <param name="pdf">Pdf object</param>
        /// <param name="columnNumber">Column number</param>
        /// <returns>Max width of the specific column</returns>
        public float GetMaxColumnWidth(Pdf pdf, int columnNumber) {
            // Uses the same bound check as GetMinColumnWidth and the same walk to find the
            // covering cell in each row.
            if (columnNumber >= getColumnCount()) {
                throw new System.ApplicationException(StringResources.get(1640737653) + ((ID == null) ? String.Empty : (StringResources.get(1640736982) + ID)));
            }

            float wlen = 0;
            float max = 0;
            float maxCellWidth = 0;
            int spannedTo;

            float fitWidth;
            for (int j = 0; j < this.Rows.Count; j++) {
                Row tmpRow = this.Rows[j];
                int lastCell = 0;
                spannedTo = 0;
                for (int colIndex = 0; colIndex < tmpRow.Cells.Count; colIndex++) {
                    Cell tmpColspanCell = tmpRow.Cells[colIndex];
                    if (spannedTo > columnNumber) {
                        break;
                    }

                    spannedTo += tmpColspanCell.ColumnsSpan;
                    lastCell = colIndex;
                }

                // max is reset per row, unlike minCellWidth in GetMinColumnWidth, so each row is
                // measured on its own. The row's value is the full width of every segment of every
                // paragraph in the covering cell, added end to end.
                wlen = 0;
                max = 0;
                // Rows without cells are skipped here, the same as in GetMinColumnWidth.
                if (tmpRow.Cells.Count > 0) {
                    Cell curCell = tmpRow.Cells[lastCell];

                    foreach (Paragraph para in curCell.Paragraphs) {
                        // we get content of the given column
                        if (para is Text) {
                            Text txt = para as Text;
                            foreach (Segment seg in txt.Segments) {
                                {
                                    if (seg.TextInfo.IsRightToLeft || txt.TextInfo.IsRightToLeft) {
                                        RightToLeftConverter.convert(seg.Content, false);
                                        wlen = pdf.GetStringWidth(RightToLeftConverter.result, seg.TextInfo) / curCell.ColumnsSpan;
                                    } else {
                                        // Each segment's width is divided by the span. For
                                        // example, segments of 40 and 20 in a cell spanning 2
                                        // columns add 20 + 10 = 30 before margins.
                                        wlen = pdf.GetStringWidth(seg.Content, seg.TextInfo) / curCell.ColumnsSpan;
                                    }

                                    max += wlen;
                                    // An inline paragraph's content width is added in full and is
                                    // not divided by the span.
                                    if (seg.InlineParagraph != null) {
                                        max += seg.InlineParagraph.getContentWidth();
                                    }
                                }
                            }
                        } else if (para is Table) {
                            Table tp = para as Table;
                            wlen = TableHelper.getTableWidth(tp);
                            max += wlen;
                        }

                        // Every paragraph adds its margin width, whatever its kind. So 30 from
                        // segments plus a margin width of 4 gives 34, before padding and borders.
                        max += para.getMarginWidth();
                    }

                    fitWidth = max;
                    if (curCell.Padding != null) {
                        fitWidth += curCell.Padding.Left + curCell.Padding.Right;
                    }

                    if (curCell.Border != null) {
                        if (curCell.Border.Left != null) {
                            fitWidth += curCell.Border.Left.LineWidth;
                        }

                        if (curCell.Border.Right != null) {
                            fitWidth += curCell.Border.Right.LineWidth;
                        }
                    }

                    // set global column width if required
                    if (fitWidth > maxCellWidth) {
                        maxCellWidth = fitWidth;
                    }
                }
            }

            // One point is added to the widest row result, the same as in GetMinColumnWidth.
            return maxCellWidth + 1.0f;
        }

        /// <summary>
        /// Set the fixed column width
        /// </summary>
        /// <param name="columnNumber">Column number</param>
        /// <param name="width">Specified width</param>
        public void SetColumnWidth(int columnNumber, float width) {
            // Column numbers of 256 or more are rejected with a message built from resource
            // strings and the table ID.
            if (columnNumber >= 256) {
                throw new System.ApplicationException(StringResources.get(1640737584) + ((ID == null) ? String.Empty : (StringResources.get(1640736982) + ID)));
            }
            // set column count if required

            if (columnNumber >= columnCount) {
                // The column count grows to cover the column being set. For example,
                // SetColumnWidth(4, 60) on a 3-column table raises columnCount to 5. It grows the
                // list to size 5 if it is smaller, stores 60 in slot 5 and sets
                // autoSizeColWidth[5].
                columnCount = columnNumber + 1;
            }

            if (columnNumber + 1 > dblColWidths.size()) {
                dblColWidths.setSize(columnNumber + 1);
            }

            getColumnWidths()[(columnNumber + 1)] = width;

            autoSizeColWidth[(columnNumber + 1)] = true;
        }

        /// <summary>
        /// Adds the IDs of this table's rows and cells to targetHTable, then has each cell's
        /// Paragraphs add their own IDs. An ID already present keeps its first owner, so duplicates
        /// are skipped without error.
        /// </summary>
        internal void getHashOfIDs(Hashtable targetHTable) {
            foreach (Row tmpRow in Rows) {
                if (tmpRow.ID != null && !targetHTable.Contains(tmpRow.ID)) {
                    targetHTable.Add(tmpRow.ID, tmpRow);
                }

                // A row with null or empty Cells contributes only its own ID.
                if (tmpRow.Cells != null && tmpRow.Cells.Count > 0) {
                    foreach (Cell tmpCell in tmpRow.Cells) {
                        if (tmpCell.ID != null && !targetHTable.Contains(tmpCell.ID)) {
                            targetHTable.Add(tmpCell.ID, tmpCell);
                        }

                        tmpCell.Paragraphs.getHashOfIDs(targetHTable);
                    }
                }
            }
        }

        /// <summary>
        /// Searches depth first: the table's own ID, then for each row its ID before its cells, and
        /// for each cell its ID before its paragraphs. The first match in that order is returned. A
        /// null id, or no match, returns null.
        /// </summary>
        internal Object getParagraphById(string id) {
            if (id == null) {
                return null;
            }

            Object result = null;

            // A match on the table's own ID returns the table itself without looking at any rows.
            if (ID != null && ID.CompareTo(id) == 0) {
                return this;
            } else {
                if (this.Rows != null && this.Rows.Count > 0) {
                    foreach (Row tmpRow in this.Rows) {
                        if (tmpRow.ID != null && tmpRow.ID.CompareTo(id) == 0) {
                            result = tmpRow;
                            break;
                        }

                        if (tmpRow.Cells != null && tmpRow.Cells.Count > 0) {
                            foreach (Cell tmpCell in tmpRow.Cells) {
                                if (tmpCell.ID != null && tmpCell.ID.CompareTo(id) == 0) {
                                    result = tmpCell;
                                    break;
                                }

                                // Each cell's paragraphs are searched through
                                // Paragraphs.getParagraphById, which covers content nested below
                                // the cell.
                                result = tmpCell.Paragraphs.getParagraphById(id);
                                if (result != null) {
                                    break;
                                }
                            }

                            // Carries a match found inside the cell loop out of the row loop, so
                            // the search stops at the first hit.
                            if (result != null) {
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        public Cell GetCell(int row, int column, bool isTableChanged) {
            return TableHelper.getCell(this, row, column, isTableChanged);
        }

        /// <summary>
        /// Gets or sets the visibility of the empty row at the end
        /// </summary>
        public bool IsEmptyRowAtBottomShown {
            get {
                return isRowAtBottomShown;
            }

            set {
                isRowAtBottomShown = value;
            }
        }

        /// <summary>
        /// Return the height of a table
        /// </summary>
        /// <param name="doc">Pdf object reference</param>
        /// <returns>Height of a table</returns>
        public float GetHeight(Pdf doc) {
            float fHeight = 0.0f;

            // A missing or empty row collection has height 0. Otherwise the heights each row
            // reports for this Pdf object are added; for example, rows of 20, 15 and 30 give 65.
            if (this.Rows == null || this.Rows.Count == 0) {
                return 0.0f;
            }

            foreach (Row tmpRow in this.Rows) {
                fHeight += tmpRow.getRowHeight(doc);
            }

            return fHeight;
        }

        /// <summary>
        /// Format table with the specified range
        /// </summary>
        /// <param name="info">Table format info</param>
        /// <param name="firstColumn">First column start to format</param>
        /// <param name="firstRow">First row start to format</param>
        /// <param name="maxRows">Maximum rows that will be formatted</param>
        /// <param name="maxColumns">Maximum columns that will be formatted</param>
        public void FormatTableWithFormatInfo(TableFormatInfo info, int firstColumn, int firstRow, int maxRows, int maxColumns) {
            int i, j, k, l, m, n, p, q;
            // The last indexes are computed from the start values before those are clamped; then
            // each bound is clamped to the existing columns and rows. For example, firstColumn 2
            // and maxColumns 5 on a 4-column table give lastColumn 6, clamped to 3, so columns 2
            // and 3 are formatted.
            int lastColumn = firstColumn + maxColumns - 1;
            int lastRow = firstRow + maxRows - 1;

            if (firstColumn < 0) {
                firstColumn = 0;
            }

            // A start index at or beyond the end is pulled back to the last column or row.
            if (getColumnCount() <= firstColumn) {
                firstColumn = getColumnCount() - 1;
            }

            if (lastColumn < 0) {
                lastColumn = 0;
            }

            if (getColumnCount() <= lastColumn) {
                lastColumn = getColumnCount() - 1;
            }

            if (firstRow < 0) {
                firstRow = 0;
            }

            if (this.Rows.Count <= firstRow) {
                firstRow = this.Rows.Count - 1;
            }

            if (lastRow < 0) {
                lastRow = 0;
            }

            if (this.Rows.Count <= lastRow) {
                lastRow = this.Rows.Count - 1;
            }

            // replace zero values according to the zero style
            if (info.ZeroStyle != -1) {
                // Cells[j] is indexed directly by column position, so the range assumes each row
                // has a cell at every position in it.
                for (i = firstRow; i <= lastRow; i++) {
                    for (j = firstColumn; j <= lastColumn; j++) {
                        p = 0;
                        // Only a cell holding exactly one Text paragraph, with exactly one segment
                        // that IsNumeric reports as numeric, is changed. Any other cell is left as
                        // it is.
                        if (this.Rows[i].Cells[j].Paragraphs.Count == 1
                          && this.Rows[i].Cells[j].Paragraphs[0] is Text
                          && ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].IsNumeric()) {
                            // The scan accepts only spaces, '.', '+', '-' and '0'. p reaches the
                            // content length only when every character is one of these, which
                            // marks a zero value. For example, ' -0.00' scans to the end and is
                            // replaced, while '0.50' stops at '5' and is kept.
                            for (; p < ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content.Length; p++) {
                                if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo(' ') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('.') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('+') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('-') == 0
                                  || ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('0') == 0) {
                                    continue;
                                } else {
                                    break;
                                }
                            }

                            if (p == ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content.Length) {
                                // ZeroStyle values 0 to 3 each choose a replacement text from
                                // StringResources. Any other value leaves the zero as it is, and
                                // -1 skips this pass entirely.
                                switch (info.ZeroStyle) {
                                case 0:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1641003574);
                                    break;
                                case 1:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737765);
                                    break;
                                case 2:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737791);
                                    break;
                                case 3:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737776);
                                    break;
                                default:
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // put currency symbol in front of the digits
            if (info.CurrencySymbol != null && !info.SymbolBehind) {
                // The zero pass has already run, so a replaced zero gets a symbol here only if its
                // new text still counts as numeric.
                for (k = firstRow; k <= lastRow; k++) {
                    for (l = firstColumn; l <= lastColumn; l++) {
                        q = 0;
                        if (this.Rows[k].Cells[l].Paragraphs.Count == 1
                          && this.Rows[k].Cells[l].Paragraphs[0] is Text
                          && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].IsNumeric()) {
                            // Skips leading spaces to find the first significant character at q.
                            // For example, '  -12' gives q = 2.
                            for (; ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == ' '; q++) {
                                ;
                            }

                            // A leading sign keeps its place and the symbol goes right after it:
                            // with '$', '  -12' becomes '  -$12'.
                            if (((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == '-'
                              || ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == '+') {
                                Text txt = (Text)this.Rows[k].Cells[l].Paragraphs[0];
                                txt.Segments[0].Content = txt.Segments[0].Content.Insert(q + 1, info.CurrencySymbol);
                            }

                            // This test reads the content again after the insertion above. The
                            // sign is still at q, so the two branches never both apply. Without a
                            // sign, the symbol is put in front of the whole content, leading
                            // spaces included: '  12' becomes '$  12'.
                            if (((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] != '-'
                              && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] != '+') {
                                Text txt = (Text)this.Rows[k].Cells[l].Paragraphs[0];
                                ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content = info.CurrencySymbol + txt.Segments[0].Content;
                            }
                        }
                    }
                }
            } else if (info.CurrencySymbol != null && info.SymbolBehind) {
                // put currency symbol behind the digits
                for (m = firstRow; m <= lastRow; m++) {
                    // The symbol is appended to the content as it stands, so '12' becomes '12$'
                    // and trailing spaces stay before the symbol.
                    for (n = firstColumn; n <= lastColumn; n++) {
                        if (this.Rows[m].Cells[n].Paragraphs.Count == 1
                          && this.Rows[m].Cells[n].Paragraphs[0] is Text
                          && ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].IsNumeric()) {
                            ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].Content = ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].Content + info.CurrencySymbol;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Format rows with the specified range
        /// </summary>
        /// <param name="info">Table format info</param>
        /// <param name="firstRow">First row start to format</param>
        /// <param name="maxRows">Maximum rows that will be formatted</param>
        public void FormatRowsWithFormatInfo(TableFormatInfo info, int firstRow, int maxRows) {
            int i, j, k, l, firstColumn, maxColumns, m, n, p, q;
            // Every column is formatted: the local maxColumns holds the last column index,
            // columnCount - 1, and is clamped like a bound.
            int column = getColumnCount();
            firstColumn = 0;
            maxColumns = firstColumn + column - 1;
            // lastRow is computed before firstRow is clamped. For example, firstRow 1 and maxRows
            // 3 on a 3-row table give lastRow 3, which is clamped to 2.
            int lastRow = firstRow + maxRows - 1;

            if (firstColumn < 0) {
                firstColumn = 0;
            }

            if (getColumnCount() <= firstColumn) {
                firstColumn = getColumnCount() - 1;
            }

            if (maxColumns < 0) {
                maxColumns = 0;
            }

            if (getColumnCount() <= maxColumns) {
                maxColumns = getColumnCount() - 1;
            }

            if (firstRow < 0) {
                firstRow = 0;
            }

            if (this.Rows.Count <= firstRow) {
                firstRow = this.Rows.Count - 1;
            }

            if (lastRow < 0) {
                lastRow = 0;
            }

            if (this.Rows.Count <= lastRow) {
                lastRow = this.Rows.Count - 1;
            }

            // replace zero values according to the zero style
            if (info.ZeroStyle != -1) {
                // The zero-style and currency passes below match those of
                // FormatTableWithFormatInfo, with columns running from firstColumn to maxColumns.
                for (i = firstRow; i <= lastRow; i++) {
                    for (j = firstColumn; j <= maxColumns; j++) {
                        p = 0;
                        if (this.Rows[i].Cells[j].Paragraphs.Count == 1
                          && this.Rows[i].Cells[j].Paragraphs[0] is Text
                          && ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].IsNumeric()) {
                            for (; p < ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content.Length; p++) {
                                if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo(' ') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('.') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('+') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('-') == 0
                                  || ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('0') == 0) {
                                    continue;
                                } else {
                                    break;
                                }
                            }

                            if (p == ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content.Length) {
                                switch (info.ZeroStyle) {
                                case 0:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1641003574);
                                    break;
                                case 1:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737765);
                                    break;
                                case 2:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737791);
                                    break;
                                case 3:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737776);
                                    break;
                                default:
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // put currency symbol in front of the digits
            if (info.CurrencySymbol != null && !info.SymbolBehind) {
                // A sign keeps its place with the symbol right after it; otherwise the symbol is
                // put in front of the whole content, as in FormatTableWithFormatInfo.
                for (k = firstRow; k <= lastRow; k++) {
                    for (l = firstColumn; l <= maxColumns; l++) {
                        q = 0;
                        if (this.Rows[k].Cells[l].Paragraphs.Count == 1
                          && this.Rows[k].Cells[l].Paragraphs[0] is Text
                          && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].IsNumeric()) {
                            for (; ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == ' '; q++) {
                                ;
                            }

                            if (((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == '-'
                              || ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == '+') {
                                Text txt = (Text)this.Rows[k].Cells[l].Paragraphs[0];
                                txt.Segments[0].Content = txt.Segments[0].Content.Insert(q + 1, info.CurrencySymbol);
                            }

                            if (((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] != '-'
                              && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] != '+') {
                                Text txt = (Text)this.Rows[k].Cells[l].Paragraphs[0];
                                ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content = info.CurrencySymbol + txt.Segments[0].Content;
                            }
                        }
                    }
                }
            } else if (info.CurrencySymbol != null && info.SymbolBehind) {
                // The symbol is appended to each qualifying numeric cell in every column of the
                // chosen rows.
                for (m = firstRow; m <= lastRow; m++) {
                    for (n = firstColumn; n <= maxColumns; n++) {
                        if (this.Rows[m].Cells[n].Paragraphs.Count == 1
                          && this.Rows[m].Cells[n].Paragraphs[0] is Text
                          && ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].IsNumeric()) {
                            ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].Content = ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].Content + info.CurrencySymbol;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Format columns from some column
        /// </summary>
        /// <param name="info">Table format info</param>
        /// <param name="firstColumn">First column start format</param>
        /// <param name="maxColumns">Maximum columns that will be formatted</param>
        public void FormatColumnsWithFormatInfo(TableFormatInfo info, int firstColumn, int maxColumns) {
            int i, j, k, l, firstRow, maxRows, m, n, p, q;
            // Every row is formatted: lastRow is Rows.Count - 1, and firstRow starts at 0.
            int originalRows = this.Rows.Count;
            firstRow = 0;
            // The local maxRows holds the last column to format, firstColumn + maxColumns - 1, and
            // is clamped against the column count. For example, firstColumn 1 and maxColumns 2
            // format columns 1 and 2 in every row.
            maxRows = firstColumn + maxColumns - 1;
            int lastRow = firstRow + originalRows - 1;

            if (firstColumn < 0) {
                firstColumn = 0;
            }

            if (getColumnCount() <= firstColumn) {
                firstColumn = getColumnCount() - 1;
            }

            if (maxRows < 0) {
                maxRows = 0;
            }

            if (getColumnCount() <= maxRows) {
                maxRows = getColumnCount() - 1;
            }

            if (firstRow < 0) {
                firstRow = 0;
            }

            if (this.Rows.Count <= firstRow) {
                firstRow = this.Rows.Count - 1;
            }

            if (lastRow < 0) {
                lastRow = 0;
            }

            if (this.Rows.Count <= lastRow) {
                lastRow = this.Rows.Count - 1;
            }

            // replace zero values according to the zero style
            if (info.ZeroStyle != -1) {
                // The zero-style and currency passes match those of FormatTableWithFormatInfo, run
                // over all rows and columns firstColumn to maxRows.
                for (i = firstRow; i <= lastRow; i++) {
                    for (j = firstColumn; j <= maxRows; j++) {
                        p = 0;
                        if (this.Rows[i].Cells[j].Paragraphs.Count == 1
                          && this.Rows[i].Cells[j].Paragraphs[0] is Text
                          && ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].IsNumeric()) {
                            for (; p < ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content.Length; p++) {
                                if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo(' ') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('.') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('+') == 0) {
                                    continue;
                                } else if (((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('-') == 0
                                  || ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content[p].CompareTo('0') == 0) {
                                    continue;
                                } else {
                                    break;
                                }
                            }

                            if (p == ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content.Length) {
                                switch (info.ZeroStyle) {
                                case 0:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1641003574);
                                    break;
                                case 1:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737765);
                                    break;
                                case 2:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737791);
                                    break;
                                case 3:
                                    ((Text)this.Rows[i].Cells[j].Paragraphs[0]).Segments[0].Content = StringResources.get(1640737776);
                                    break;
                                default:
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // put currency symbol in front of the digits
            if (info.CurrencySymbol != null && !info.SymbolBehind) {
                // Inserts the symbol after a leading sign, or otherwise puts it in front of the
                // whole content, using the same steps as the other format methods.
                for (k = firstRow; k <= lastRow; k++) {
                    for (l = firstColumn; l <= maxRows; l++) {
                        q = 0;
                        if (this.Rows[k].Cells[l].Paragraphs.Count == 1
                          && this.Rows[k].Cells[l].Paragraphs[0] is Text
                          && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].IsNumeric()) {
                            for (; ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == ' '; q++) {
                                ;
                            }

                            if (((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == '-'
                              || ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] == '+') {
                                Text txt = (Text)this.Rows[k].Cells[l].Paragraphs[0];
                                txt.Segments[0].Content = txt.Segments[0].Content.Insert(q + 1, info.CurrencySymbol);
                            }

                            if (((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] != '-'
                              && ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content[q] != '+') {
                                Text txt = (Text)this.Rows[k].Cells[l].Paragraphs[0];
                                ((Text)this.Rows[k].Cells[l].Paragraphs[0]).Segments[0].Content = info.CurrencySymbol + txt.Segments[0].Content;
                            }
                        }
                    }
                }
            } else if (info.CurrencySymbol != null && info.SymbolBehind) {
                for (m = firstRow; m <= lastRow; m++) {
                    for (n = firstColumn; n <= maxRows; n++) {
                        if (this.Rows[m].Cells[n].Paragraphs.Count == 1
                          && this.Rows[m].Cells[n].Paragraphs[0] is Text
                          && ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments.Count == 1
                          && ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].IsNumeric()) {
                            ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].Content = ((Text)this.Rows[m].Cells[n].Paragraphs[0]).Segments[0].Content + info.CurrencySymbol;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether word wrap the table. Default is true
        /// </summary>
        public bool IsWordWrapped {
            get {
                return isWordWrappedTable;
            }

            set {
                isWordWrappedTable = value;
            }
        }

        /// <summary>
        /// Forwards the path to each cell of each row. Each cell is cast to ITableContent, so a
        /// cell that does not implement it makes the cast throw InvalidCastException.
        /// </summary>
        void ITableContent.setRelPathToTable(string strPath) {
            foreach (object tmpRowObj in this.Rows) {
                Row tmpRow = tmpRowObj as Row;
                foreach (object tmpCellObj in tmpRow.Cells) {
                    ((ITableContent)tmpCellObj).setRelPathToTable(strPath);
                }
            }
        }

        /// <summary>
        /// Passes the same value to each cell of each row, unchanged and not divided among the
        /// columns.
        /// </summary>
        void ITableContent.adjustColumnWidth(float a) {
            foreach (object tmpRowObj in this.Rows) {
                Row tmpRow = tmpRowObj as Row;
                foreach (object tmpCellObj in tmpRow.Cells) {
                    ((ITableContent)tmpCellObj).adjustColumnWidth(a);
                }
            }
        }

        // physical list of spanned cells (colspans and rowspans)
        internal struct SpannedCell {
            /// <summary>
            /// Column and row counts stored for one entry of the m_aSpannedCells grid.
            /// </summary>
            internal int m_iCols;

            internal int m_iRows;
        }
    }
}
