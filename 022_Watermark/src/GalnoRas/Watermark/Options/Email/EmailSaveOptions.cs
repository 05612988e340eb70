namespace GalnoRas.Watermark.Options.Email
{
    /// <summary>
    /// Holds various parameters that may be used to alter email message saving.
    /// </summary>
    public sealed partial class EmailSaveOptions : SaveOptions
    {
        /// <summary>
        /// Default email msg saving options
        /// </summary>
        public static EmailSaveOptions Default
        {
            get
            {
                // A new instance is returned on every read, so changes do not carry over.
                return new EmailSaveOptions();
            }
        }
    }
}
