using System.Xml.Serialization;

namespace DraneZo
{
    /// <summary>
    /// Data entities for XML serialization
    /// </summary>
    public class HeaderFooterData
    {
        /// <summary>
        /// Either field may be null. XmlSerializer then omits that element.
        /// </summary>
        private PageNumber pageNumber;
        private PageDate pageDate;

        /// <summary>
        /// Page number
        /// </summary>
        [XmlElement("Page")]
        public PageNumber PageNumber
        {
            // This property is serialized as "Page", not "PageNumber". Renaming the attribute
            // argument changes the XML format.
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        /// <summary>
        /// Page date
        /// </summary>
        [XmlElement("Date")]
        public PageDate PageDate
        {
            // This property is serialized as "Date", not "PageDate". Renaming the attribute
            // argument changes the XML format.
            get { return pageDate; }
            set { pageDate = value; }
        }
    }
}
