/*
 * Groups a page number and a page date for XmlSerializer, which maps them to child elements named
 * Page and Date; both start null, and a null property produces no element.
 */
using System.Xml.Serialization;

namespace DraneZo
{
    public class HeaderFooterData
    {
        private PageNumber pageNumber = null;
        private PageDate pageDate = null;

        [XmlElement("Page")]
        public PageNumber PageNumber
        {
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        [XmlElement("Date")]
        public PageDate PageDate
        {
            get { return pageDate; }
            set { pageDate = value; }
        }
    }
}
