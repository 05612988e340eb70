using System.Xml.Serialization;

namespace DraneZo
{
    /// <summary>
    /// Class provides information about settings of Headers and Footers on the document pages
    /// </summary>
    [XmlRoot("HeaderFooterSettings")]
    public sealed class HeaderFooterSettings
    {
        /// <summary>
        /// Each setting is optional. A null member is left out of the XML, and an absent element
        /// stays null after deserialization.
        /// </summary>
        private PageRange pageRange;
        private Header header;
        private Footer footer;

        /// <summary>
        /// Settings about page range
        /// </summary>
        [XmlElement("PageRange")]
        public PageRange PageRange
        {
            // The element names in the attributes define the XML layout under the
            // HeaderFooterSettings root. Changing them breaks reading of existing files.
            get { return pageRange; }
            set { pageRange = value; }
        }

        /// <summary>
        /// Settings about header
        /// </summary>
        [XmlElement("Header")]
        public Header Header
        {
            get { return header; }
            set { header = value; }
        }

        /// <summary>
        /// Settings about footer
        /// </summary>
        [XmlElement("Footer")]
        public Footer Footer
        {
            get { return footer; }
            set { footer = value; }
        }

        /// <summary>
        /// Settings of the horizontal alignment of the text elements
        /// </summary>
        public class HorizontalAlignment
        {
            /// <summary>
            /// The property types share the names Left, Center and Right with the properties that
            /// hold them. Each one maps to an element of the same name.
            /// </summary>
            private Left left;
            private Center center;
            private Right right;

            /// <summary>
            /// Align elements to the left side of the header/footer
            /// </summary>
            [XmlElement("Left")]
            public Left Left
            {
                get { return left; }
                set { left = value; }
            }

            /// <summary>
            /// Align elements to the center side of the header/footer
            /// </summary>
            [XmlElement("Center")]
            public Center Center
            {
                get { return center; }
                set { center = value; }
            }

            /// <summary>
            /// Align elements to the right side of the header/footer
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
