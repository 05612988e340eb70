namespace DraneZo
{
    /// <summary>
    /// Specifies options that control how PDF is saved as XML.
    /// </summary> 
    public class XmlSaveOptions : SaveOptions
    {
        /// <summary>
        /// Constructs a new instance of XmlSaveOptions
        /// </summary>
        public XmlSaveOptions()
        {
            // The format is fixed to XML; this class adds no other settings.
            this.SaveFormat = SaveFormat.Xml;
        }
    }
}
