namespace DraneZo
{
    /// <summary>
    /// Represents multiple column settings including column width, spacing, etc.
    /// </summary>
    public sealed class ColumnInfo
    {
        /// <summary>
        /// Widths start as null and are kept as the raw string. Nothing here checks them against
        /// ColumnCount.
        /// </summary>
        string columnWidths;
        /// <summary>
        /// The defaults describe one column with spacing "5".
        /// </summary>
        string columnSpacing = "5";
        int columnCount = 1;

        /// <summary>Returns or sets column widths. Multiple columns can be specified
        /// by giving a list of values in array.</summary>
        public string ColumnWidths
        {
            get { return columnWidths; }
            set { columnWidths = value; }
        }
        /// <summary>Gets or sets column spacing in points.</summary>
        public string ColumnSpacing
        {
            get { return columnSpacing; }
            set { columnSpacing = value; }
        }
        /// <summary>Gets or sets column count.</summary>
        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = value; }
        }
    }
}
