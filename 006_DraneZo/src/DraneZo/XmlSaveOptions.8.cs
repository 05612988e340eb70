using DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Save document as Xml.
    /// </summary>
    public class XmlSaveOptions : SaveOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlSaveOptions"/> class.
        /// </summary>
        public XmlSaveOptions()
            : base()
        {
            // The save format is the only setting this class changes from the base options.
            m_saveFormat = SaveFormat.Xml;
        }
    }
}
