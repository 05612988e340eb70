/*
 * XmlSerializer model whose root element holds optional PageRange, Header and Footer elements.
 * XmlSerializer leaves out a null property when writing and leaves it null when its element is
 * absent on reading.
 */
using System.Xml.Serialization;

namespace DraneZo
{
	[XmlRoot("HeaderFooterSettings")]
	public sealed class HeaderFooterSettings
	{
		private PageRange pageRange;

		private Header header;

		private Footer footer;

		/// <summary>
		/// Nested model with Left, Center and Right child elements, each mapped to the property of
		/// the same name.
		/// </summary>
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
}
