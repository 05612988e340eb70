namespace DraneZo
{
    /// <summary>
    /// Represents the options for saving the XML file.
    /// </summary>
    public class XmlSaveOptions : SaveOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlSaveOptions"></see> object.
        /// </summary>
        public XmlSaveOptions()
        {
            // Selects XML as the output format for these options.
            saveFormat = SaveFormat.Xml;
        }
    }
}
