namespace DraneZo.Printing
{
    /// <summary>
    /// Provides additional information about PageSettings-related events.
    /// </summary>
    public class PdfQueryPageSettingsEventArgs : System.ComponentModel.CancelEventArgs
    {
        private PageSettings pageSettings;

        /// <summary>
        /// Initializes a new instance of the PdfQueryPageSettingsEventArgs class.
        /// </summary>
        /// <param name="pageSettings">The PageSettings for the printPage being used.</param>
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings)
        {
            // The constructor stores the argument as given, so a null passed here stays null until
            // the property is set.
            this.pageSettings = pageSettings;
        }

        /// <summary>
        /// Gets or sets the PageSettings for the printPage being used.
        /// </summary>
        /// <returns>The PageSettings for the printPage being used.</returns>
        public PageSettings PageSettings
        {
            get => pageSettings;
            set 
            {
                // Assigning null stores a new PageSettings instead, so after any set the getter
                // never returns null.
                if (value == null)
                {
                    value = new PageSettings();
                }
                pageSettings = value;
            }
        }
    }
}
