namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Represents the option for saving an OFX document.
    /// </summary>
    public class SaveOptions : IOConfig
    {
        /// <summary>
        /// Supported Save Formats.
        /// </summary>
        protected SaveFormat m_SaveFormat = SaveFormat.XML;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveOptions"/> class.
        /// </summary>
        public SaveOptions()
        {
        }

        /// <summary>
        /// Get the save format.
        /// </summary>
        public SaveFormat SaveFormat
        {
            // Defaults to SaveFormat.XML through the field initializer until it is set.
            get { return m_SaveFormat; }
            set { m_SaveFormat = value; }
        }
    }
}
