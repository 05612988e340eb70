using System.Xml.Serialization;

namespace DraneZo
{
    /// <summary>
    /// This class is used to store settings for process of document headers and footers
    /// </summary>
    [XmlRoot("HeaderFooterSettings")]
    public sealed class HeaderFooterSettings
    {
        /// <summary>
        /// All three parts start null. XmlSerializer omits a null part on save and leaves it null
        /// on load when its element is missing.
        /// </summary>
        private PageRange pageRange = null;
        private Header header = null;
        private Footer footer = null;

        /// <summary>
        /// Gets or sets the page range of applying headerFooterSettings.
        /// </summary>
        [XmlElement("PageRange")]
        public PageRange PageRange
        {
            get { return pageRange; }
            set { pageRange = value; }
        }
        
        /// <summary>
        /// Gets or sets pdf header settings
        /// </summary>
        [XmlElement("Header")]
        public Header Header
        {
            get { return header; }
            set { header = value; }
        }

        /// <summary>
        /// Gets or sets the Footer property
        /// </summary>
        [XmlElement("Footer")]
        public Footer Footer
        {
            get { return footer; }
            set { footer = value; }
        }
        
        /// <summary>
        /// Settings for horizontal alignment
        /// </summary>
        public class HorizontalAlignment
        {
            /// <summary>
            /// Each slot is optional and is written as its own Left, Center or Right element, while
            /// unset slots are omitted.
            /// </summary>
            private Left left = null;
            private Center center = null;
            private Right right = null;
            
            /// <summary>
            /// Gets or sets the Left property
            /// </summary>
            [XmlElement("Left")]
            public Left Left
            {
                get { return left; }
                set { left = value; }
            }
            
            /// <summary>
            /// Gets or sets the Center property
            /// </summary>
            [XmlElement("Center")]
            public Center Center
            {
                get { return center; }
                set { center = value; }
            }
            
            /// <summary>
            /// Gets or sets the Right property
            /// </summary>
            [XmlElement("Right")]
            public Right Right
            {
                get { return right; }
                set { right = value; }
            }
        }
    }
}
