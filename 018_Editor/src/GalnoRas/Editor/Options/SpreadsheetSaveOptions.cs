using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Spreadsheet save options.
    /// </summary>
    public sealed class SpreadsheetSaveOptions : ISaveOptions
    {
        private string password;
        private int worksheetNumber;
        private bool insertAsNewWorksheet;
        private SpreadsheetFormats outputFormat;
        private WorksheetProtection worksheetProtection;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetSaveOptions"/> class.
        /// </summary>
        /// <param name="outputFormat">The format of output document.</param>
        public SpreadsheetSaveOptions(SpreadsheetFormats outputFormat)
        {
            OutputFormat = outputFormat;
        }

        /// <summary>
        /// Gets or sets the Password to use for opening a document.
        /// </summary>
        /// <value>The Password to use for opening a document.</value>
        public string Password { get => this.password; set => this.password = value; }

        /// <summary>
        /// Gets or sets the worksheet number in the original document to be edited.
        /// </summary>
        /// <value>Zero(0) means all sheets. Indexed from 1.</value>
        public int WorksheetNumber { get => this.worksheetNumber; set => this.worksheetNumber = value; }

        /// <summary>
        /// Gets or sets a value indicating whether need to insert the sheet to original document as new.
        /// </summary>
        /// <value><c>true</c> if need to insert as new; otherwise, <c>false</c>.</value>
        public bool InsertAsNewWorksheet { get => this.insertAsNewWorksheet; set => this.insertAsNewWorksheet = value; }

        /// <summary>
        /// Gets or sets the format of output document.
        /// </summary>
        /// <value>The format of output document.</value>
        public SpreadsheetFormats OutputFormat { get => this.outputFormat; set => this.outputFormat = value; }

        /// <summary>
        /// Gets or sets the worksheet protection to use.
        /// </summary>
        /// <value>Specifies the output worksheet protection.</value>
        public WorksheetProtection WorksheetProtection { get => this.worksheetProtection; set => this.worksheetProtection = value; }
    }
}
