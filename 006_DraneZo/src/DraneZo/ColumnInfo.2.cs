using DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Represents column information for text extraction.
    /// </summary>
    public sealed class ColumnInfo
    {
        private string _columnWidths;
        /// <summary>
        /// Defaults to one column. The setter accepts any value, including zero or negatives.
        /// </summary>
        private int _columnCount = 1;
        /// <summary>
        /// Spacing starts from a library string resource, while widths start as null.
        /// </summary>
        private string _columnSpacing = StringTable2.GetString2(-1499666689);

        /// <summary>
        /// Gets or sets the column widths.
        /// </summary>
        public string ColumnWidths
        {
            get { return _columnWidths; }
            set { _columnWidths = value; }
        }

        /// <summary>
        /// Gets or sets the column spacing.
        /// </summary>
        public string ColumnSpacing
        {
            get { return _columnSpacing; }
            set { _columnSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the number of columns.
        /// </summary>
        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }
    }
}
