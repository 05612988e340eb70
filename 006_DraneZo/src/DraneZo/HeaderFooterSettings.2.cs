/*
 * Holds the page range, header and footer settings as plain properties so XmlSerializer can read
 * and write them as PageRange, Header and Footer child elements under a HeaderFooterSettings root.
 * The accessors only store and return their fields. Nothing here validates a value or gives it a
 * default. The nested HorizontalAlignment type follows the same pattern for Left, Center and
 * Right.
 */
using System.Xml.Serialization;

namespace DraneZo
{
	[XmlRoot("HeaderFooterSettings")]
    public sealed class HeaderFooterSettings
    {
        private PageRange _pageRange;

        private Header _header;

        private Footer _footer;

        [XmlElement("PageRange")]
        public PageRange PageRange
        {
            get
            {
                return this._pageRange;
            }
            set
            {
                this._pageRange = value;
            }
        }

        [XmlElement("Header")]
        public Header Header
        {
            get
            {
                return this._header;
            }
            set
            {
                this._header = value;
            }
        }

        [XmlElement("Footer")]
        public Footer Footer
        {
            get
            {
                return this._footer;
            }
            set
            {
                this._footer = value;
            }
        }

        /// <summary>
        /// Groups three positions that are set independently. Each maps to its own child element,
        /// and the serializer leaves out any position that was never set.
        /// </summary>
        public class HorizontalAlignment
        {
            private Left _Left;

            private Center _Center;

            private Right _Right;

            [XmlElement("Left")]
            public Left Left
            {
                get
                {
                    return this._Left;
                }
                set
                {
                    this._Left = value;
                }
            }

            [XmlElement("Center")]
            public Center Center
            {
                get
                {
                    return this._Center;
                }
                set
                {
                    this._Center = value;
                }
            }

            [XmlElement("Right")]
            public Right Right
            {
                get
                {
                    return this._Right;
                }
                set
                {
                    this._Right = value;
                }
            }
        }
    }
}
