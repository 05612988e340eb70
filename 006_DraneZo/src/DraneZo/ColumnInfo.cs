namespace DraneZo
{

    /// <summary>
    /// Represents a property pertaining to the application of columns to a document.
	/// </summary>
    public sealed class ColumnInfo
    {
        /// <summary>
        /// Null until set; widths are kept as one unparsed string.
        /// </summary>
        private string columnWidths;
        /// <summary>
        /// One column by default; the setter stores any count, including zero or negative,
        /// unchecked.
        /// </summary>
        private int columnCount = 1;
        /// <summary>
        /// The unit lives inside the string, so this means five points.
        /// </summary>
        private string columnSpacing = "5pt";
        /// <summary>
        /// Gets or sets the column widths.
        /// </summary>
        public string ColumnWidths
        {
            get { return columnWidths; }
            set { this.columnWidths = value; }
        }
        /// <summary>
        /// Gets or sets the column spacing.
        /// </summary>
        public string ColumnSpacing
        {
            get { return columnSpacing; }
            set { this.columnSpacing = value; }
        }
        /// <summary>
        /// Gets or sets the column count.
        /// </summary>
        public int ColumnCount
        {
            get { return columnCount; }
            set { this.columnCount = value; }
        }


    }
}
