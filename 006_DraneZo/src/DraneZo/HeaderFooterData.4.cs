/*
 * Holds a page number and a page date for XML serialization, written as elements named Page and
 * Date.
 */
using System.Xml.Serialization;

namespace DraneZo
{
    /// <summary>
    /// The class for headers and footers serialization/deserialization.
    /// </summary>
    public class HeaderFooterData
    {
		/// <summary>
		/// Both fields stay null until set.
		/// </summary>
		private PageNumber pageNumber;
		private PageDate pageDate;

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
