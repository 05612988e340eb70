/*
 * Pairs a page number with a page date for XML serialization. The XmlElement attributes store them
 * as "Page" and "Date" elements instead of under the property names.
 */
using System.Xml.Serialization;

namespace DraneZo
{
    public class HeaderFooterData
    {
        #region private members

        private PageNumber _pageNumber;
        private PageDate _pageDate;
        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets PageNumber
        /// </summary>
        [XmlElement("Page")]
        public PageNumber PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }
        [XmlElement("Date")]
        public PageDate PageDate
        {
            get { return _pageDate; }
            set { _pageDate = value; }
        }
        #endregion
    }
}
