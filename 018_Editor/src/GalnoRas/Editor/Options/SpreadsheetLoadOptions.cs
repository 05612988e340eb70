using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Load options for Spreadsheet.
    /// </summary>
    public sealed class SpreadsheetLoadOptions : ILoadOptions
    {
        private string password;
        private bool optimizeMemoryUsage = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetLoadOptions"/> class.
        /// </summary>
        public SpreadsheetLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the Password to use for opening a document.
        /// </summary>
        /// <value>
        /// The Password to use for opening a document.
        /// </value>
        public string Password { get => this.password; set => this.password = value; }

        /// <summary>
        /// Gets or sets a flag indicating whether to optimize memory usage when working with file.
        /// </summary>
        public bool OptimizeMemoryUsage
        {
            get { return optimizeMemoryUsage; }
            set { optimizeMemoryUsage = value; }
        }
    }
}
