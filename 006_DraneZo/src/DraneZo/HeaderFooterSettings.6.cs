using DraneZo.Text;
using DraneZo.Operators;
using DraneZo.LowLevel;
using Facades = DraneZo.Facades;
using DraneZo.Text.Builder;
using System.Xml.Serialization;
using DraneZo.XmlAuxiliary;

namespace DraneZo
{
    /// <summary>
    /// XmlSerializer root for the settings. PageRange, Header and Footer come from child elements
    /// of the same names and stay null when absent.
    /// </summary>
    [XmlRoot("HeaderFooterSettings")]	
    public sealed class HeaderFooterSettings
    {
        #region private members

        private PageRange _pageRange;
        private Header _header;
        private Footer _footer;

        #endregion

        #region public properties

        /// <summary>
        ///     Gets or sets pages range member
        /// </summary>
        [XmlElement("PageRange")]
        public PageRange PageRange
        {
            get { return _pageRange; }
            set { _pageRange = value; }
        }

        /// <summary>
        ///     Gets or sets Header member
        /// </summary>
        [XmlElement("Header")]
        public Header Header
        {
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        ///     Gets or sets Footer member
        /// </summary>
        [XmlElement("Footer")]
        public Footer Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }

        #endregion

        /// <summary>
        /// Nested type, referred to as HeaderFooterSettings.HorizontalAlignment. Its Left, Center
        /// and Right properties map to child elements of the same names and stay null when absent.
        /// </summary>
        public class HorizontalAlignment
        {
            #region private members

            private Left _left;
            private Center _center;
            private Right _right;

            #endregion

            #region public properties

            /// <summary>
            ///     Gets or sets Left member
            /// </summary>
            [XmlElement("Left")]
            public Left Left
            {
                get { return _left; }
                set { _left = value; }
            }

            /// <summary>
            ///     Gets or sets Center member
            /// </summary>
            [XmlElement("Center")]
            public Center Center
            {
                get { return _center; }
                set { _center = value; }
            }

            /// <summary>
            ///     Gets or sets Right member
            /// </summary>
            [XmlElement("Right")]
            public Right Right
            {
                get { return _right; }
                set { _right = value; }
            }

            #endregion
        }
    }
}
