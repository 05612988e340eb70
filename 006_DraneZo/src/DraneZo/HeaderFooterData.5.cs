namespace DraneZo
{
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer maps PageNumber and PageDate to elements named "Page" and "Date". Renaming the
    /// properties leaves the XML unchanged, but changing those element names stops existing XML
    /// from loading. XmlSerializer builds instances through the implicit public constructor.
    /// </summary>
    public class HeaderFooterData
    {
        /// <summary>
        /// Header or footer number of page.
        /// </summary>
        private PageNumber pageNumber;

        /// <summary>
        /// Date text in header or footer.
        /// </summary>
        private PageDate pageDate;

        /// <summary>
        /// Gets or sets Header or footer number of page.
        /// </summary>
        /// <value>
        /// The number of the page.
        /// </value>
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

        /// <summary>
        /// Gets or sets date text in header or footer.
        /// </summary>
        /// <value>
        /// The date of the page.
        /// </value>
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
