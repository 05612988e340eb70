using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Cells
{
    /// <summary>
    /// Base for fields placed in a spreadsheet template by position. The constructors are internal,
    /// so only this assembly can derive from it.
    /// </summary>
    public abstract class CellFieldBase : FieldBase
    {
        int columnNumber;
        int rowNumber;
        string cellName;
        int sheetNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellFieldBase"/> class.
        /// </summary>
        internal CellFieldBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellFieldBase"/> class.
        /// <param name="columnNumber">The column number</param>
        /// <param name="rowNumber">The row number</param>
        /// </summary>
        internal CellFieldBase(int columnNumber, int rowNumber)
        {
            // Only column and row are set here. Cell name and sheet number keep their defaults,
            // null and 0, until they are set separately.
            this.ColumnNumber = columnNumber;
            this.RowNumber = rowNumber;
        }

        /// <summary>
        /// Gets or sets the column number
        /// </summary>
        public int ColumnNumber
        {
            get { return this.columnNumber; }
            set { this.columnNumber = value; }
        }

        /// <summary>
        /// Gets or sets the row number
        /// </summary>
        public int RowNumber
        {
            get { return this.rowNumber; }
            set { this.rowNumber = value; }
        }

        /// <summary>
        /// Gets or sets the cell name
        /// </summary>
        public string CellName
        {
            get { return this.cellName; }
            set { this.cellName = value; }
        }

        /// <summary>
        /// Gets or sets the sheet number
        /// </summary>
        public int SheetNumber
        {
            get { return this.sheetNumber; }
            set { this.sheetNumber = value; }
        }
    }
}
