/*
 * Carries a page number and a page date, which XmlSerializer maps to elements named Page and Date.
 */
using System.Xml.Serialization;

namespace DraneZo;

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
