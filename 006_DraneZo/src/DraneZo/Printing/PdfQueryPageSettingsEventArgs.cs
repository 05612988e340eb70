using System.ComponentModel;
using System.Drawing.Printing;
using DraneZo.Printing;
using DraneZo = DraneZo;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides information to event handlers that query the page settings
    /// of a page that is about to be printed.
    /// </summary>
    public class PdfQueryPageSettingsEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Represent backing filed for <see cref="PageSettings"/> property.
        /// </summary>
        private PageSettings pageSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfQueryPageSettingsEventArgs"/> class.
        /// </summary>
        /// <param name="pageSettings">Specifies the new page settings for print page.</param>
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings)
        {
            // Null is stored as passed here. Only the setter replaces null, so PageSettings can
            // still return null.
            this.pageSettings = pageSettings;
        }

        /// <summary>
        /// Gets or sets the <see cref="PageSettings"/> for the printer and for the page that
        /// is about to be printed.
        /// </summary>
        public PageSettings PageSettings
        {
            get { return this.pageSettings; }
            set
            {
                if (value == null)
                {
                    // A null assignment becomes new page settings for the default printer, so
                    // after any set the property does not hold null.
                    value = new PageSettings();
                }

                this.pageSettings = value;
            }
        }
    }
}
