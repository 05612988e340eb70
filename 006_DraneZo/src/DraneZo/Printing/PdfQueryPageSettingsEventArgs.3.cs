using System.ComponentModel;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides data for querying the page settings of a page before it is printed.
    /// </summary>
    /// <remarks>This type is like native <see cref="System.Drawing.Printing.QueryPageSettingsEventArgs"/>.</remarks>
    public class PdfQueryPageSettingsEventArgs : CancelEventArgs
    {
        private PageSettings _pageSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfQueryPageSettingsEventArgs"/> class.
        /// </summary>
        /// <param name="pageSettings">The <see cref="PageSettings"/> used for the page.</param>
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings) => this._pageSettings = pageSettings;

        /// <summary>
        /// Gets or sets the page settings for the page to be printed.
        /// </summary>
        public PageSettings PageSettings
        {
            get => this._pageSettings;
            set
            {
                // Assigning null stores a new default PageSettings, so after any set the getter
                // never returns null. The constructor does not do this, so a null passed there is
                // returned as it is.
                if (value == null)
                    value = new PageSettings();
                this._pageSettings = value;
            }
        }
    }
}
