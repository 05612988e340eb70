using System.ComponentModel;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides data for the QueryPageSettings event.
    /// </summary>
    public class PdfQueryPageSettingsEventArgs : CancelEventArgs
    {
        private PageSettings pageSettings;

        /// <summary>
        /// Initializes a new instance of the PdfQueryPageSettingsEventArgs class.
        /// </summary>
        /// <param name="pageSettings">PageSettings class that is being modified before printing of
        /// a page from DocumentTiledPrinting.</param>
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings) => this.pageSettings = pageSettings;

        /// <summary>
        /// Gets or sets the information about the page that is about to be printed.
        /// </summary>
        public PageSettings PageSettings
        {
            get => pageSettings;
            set
            {
                // Assigning null stores a new default PageSettings, so the getter returns an
                // object after any set. The constructor stores its argument as given.
                if (value == null)
                    value = new PageSettings();
                pageSettings = value;
            }
        }
    }
}
