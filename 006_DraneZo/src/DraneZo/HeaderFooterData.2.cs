/*
 * Carries the page-number and date settings for a header or footer, which XmlSerializer maps to
 * elements named Page and Date.
 */
using System.Xml.Serialization;

namespace DraneZo
{
    public class HeaderFooterData
    {
        /// <summary>
        /// Null unless set; XmlSerializer omits a null element when writing and leaves the property
        /// null when the element is absent.
        /// </summary>
        private PageNumber pageNumber;

        private PageDate pageDate;

        /// <summary>Get or set information about page number.</summary>
        [XmlElement("Page")]
        public PageNumber PageNumber
        {
            get
            {
                return this.pageNumber;
            }
            set
            {
                this.pageNumber = value;
            }
        }

        /// <summary>Get or set information about current date.</summary>
        [XmlElement("Date")]
        public PageDate PageDate
        {
            get
            {
                return this.pageDate;
            }
            set
            {
                this.pageDate = value;
            }
        }
    }
}
