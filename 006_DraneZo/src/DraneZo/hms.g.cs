namespace DraneZo
{
    /// <summary>
    /// Write messages information.
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string warningMessage;
        private readonly WarningType warningType;

        /// <summary>
        /// Construct object of class
        /// </summary>
        public WarningInfo(WarningType type, string message)
        {
            warningMessage = message;
            warningType = type;
        }

        /// <summary>
        /// Gets warning messages.
        /// </summary>
        /// <value>Warning messages.</value>
        public string WarningMessage { get { return warningMessage; } }

        /// <summary>
        /// Gets warning types.
        /// </summary>
        /// <value>Warning type.</value>
        public WarningType WarningTypeProperty { get { return warningType; } }
    }
    /// <summary>
    /// Summary description for Watermark.
    /// </summary>
    public class Watermark
    {        
        private readonly System.Drawing.Image image;
        private readonly Rectangle _position = null;

        public Watermark(System.Drawing.Image image, Rectangle rect) 
        {
            this.image = image;
            _position = rect;
        }

        public Watermark(System.Drawing.Image image) 
        {
            this.image = image;
            //Set default position
            _position = new Rectangle(0d, 0d, image.Width, image.Height, true);
        }

        /// <summary>
        /// Gets watermark image.
        /// </summary>
        /// <value>Watermark image object.</value>
        public System.Drawing.Image Image { get { return image; } }

        /// <summary>
        /// Get watermark's position on page. 
        /// </summary>
        public Rectangle Position { get { return _position; } }

        public bool Available { get { return image != null; }}
    }
    /// <summary>
    /// Hyperlink to external url
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string url;
        /// <summary>
        /// Create WebHyperlink object
        /// </summary>
        /// <param name="url">Link to url</param>
        public WebHyperlink(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Gets the link to the url.
        /// </summary>
        /// <value>External url</value>
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        internal override void WriteXml(System.Xml.XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580445476), this.Url);
        }

        internal override void ReadXml(System.Xml.XmlReader xmlReader)
        {
            int count = xmlReader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                xmlReader.MoveToAttribute(i);
                this.Url = System.Convert.ToString(xmlReader.Value);
            }
        }
    }
}
