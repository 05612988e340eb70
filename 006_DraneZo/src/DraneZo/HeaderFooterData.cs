/*
 * XML-serializable pair of a page number and a page date, read and written as the Page and Date
 * elements.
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
