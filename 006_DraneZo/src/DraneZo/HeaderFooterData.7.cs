/*
 * XmlSerializer model holding a page number and a date, read from and written to the elements Page
 * and Date.
 */
using System.Xml.Serialization;

namespace DraneZo
{
	public class HeaderFooterData
	{
		private PageNumber pageNumber;

		private PageDate pageDate;

		[XmlElement("Page")]
		public PageNumber PageNumber
		{
			get
			{
				return pageNumber;
			}
			set
			{
				pageNumber = value;
			}
		}

		[XmlElement("Date")]
		public PageDate PageDate
		{
			get
			{
				return pageDate;
			}
			set
			{
				pageDate = value;
			}
		}
	}
}
