using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Edit options for Spreadsheet.
    /// </summary>
    public class SpreadsheetEditOptions : IEditOptions
    {
        private int worksheetIndex;
        private bool excludeHiddenWorksheets;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetEditOptions"/> class.
        /// </summary>
        public SpreadsheetEditOptions()
        {
        }

        /// <summary>
        /// Gets or sets the worksheet number.
        /// </summary>
        /// <value>The worksheet number that will be transformed in the output.</value>
        public int WorksheetIndex { get => this.worksheetIndex; set => this.worksheetIndex = value; }
        /// <summary>
        /// Gets or sets a value indicating whether to exclude hidden worksheets.
        /// </summary>
        /// <value><c>true</c> if hidden worksheets excluded; otherwise, <c>false</c>.</value>
        public bool ExcludeHiddenWorksheets { get => this.excludeHiddenWorksheets; set => this.excludeHiddenWorksheets = value; }
    }
}
