/*
 * XML model rooted at HeaderFooterSettings, holding a page range, a header and a footer, plus a
 * nested HorizontalAlignment type with Left, Center and Right elements. Every property is a plain
 * getter and setter over its field.
 */
using System.Xml.Serialization;

namespace DraneZo;

[XmlRoot("HeaderFooterSettings")]
public sealed class HeaderFooterSettings
{
	public class HorizontalAlignment
	{
		private Left left;

		private Center center;

		private Right right;

		[XmlElement("Left")]
		public Left Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}

		[XmlElement("Center")]
		public Center Center
		{
			get
			{
				return center;
			}
			set
			{
				center = value;
			}
		}

		[XmlElement("Right")]
		public Right Right
		{
			get
			{
				return right;
			}
			set
			{
				right = value;
			}
		}
	}

	/// <summary>
	/// Each field stays null until a caller sets it or XmlSerializer reads a matching element.
	/// </summary>
	private PageRange pageRange;

	private Header header;

	private Footer footer;

	[XmlElement("PageRange")]
	public PageRange PageRange
	{
		get
		{
			return pageRange;
		}
		set
		{
			pageRange = value;
		}
	}

	[XmlElement("Header")]
	public Header Header
	{
		get
		{
			return header;
		}
		set
		{
			header = value;
		}
	}

	[XmlElement("Footer")]
	public Footer Footer
	{
		get
		{
			return footer;
		}
		set
		{
			footer = value;
		}
	}
}
