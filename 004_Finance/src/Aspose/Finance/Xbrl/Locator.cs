using System;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an XLink locator element.
	/// </summary>
	public abstract class Locator : Xlink
	{
		private string href;
		private string role;
		private string title;
		private string label;
		private string hrefBase;
		private string fragmentId;

		/// <summary>
		/// Initializes a new instance of Locator class.
		/// </summary>
		public Locator()
		{
			SetType(XlinkType.Locator);
		}

		internal Locator(XmlNode element)
		{
			foreach (XmlAttribute attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.fmp(1901502082)))
				{
					Href = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.fmp(1901461983)))
				{
					label = attribute.Value;
				}
                else if (attribute.LocalName.Equals(StringTable2.fmp(1901502095)))
				{
					role = attribute.Value;
				}
                else if (attribute.LocalName.Equals(StringTable2.fmp(1901571155)))
				{
					title = attribute.Value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the Uri reference to the resource.
        /// </summary>
		public string Href
		{
			get
			{
				return href;
			}
			set
			{
				href = value;
				// An empty or null href leaves hrefBase and fragmentId as they were.
				if(!string.IsNullOrEmpty(href)) 
				{
					ParseHref();
				}
			}
		}

        /// <summary>
        /// Gets or sets the value for the role attribute.
        /// </summary>
		public string Role
		{
			get
			{
				return role;
			}
			set
			{
				role = value;
			}
		}

        /// <summary>
        /// Gets or sets the value for the title attribute.
        /// </summary>
		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}

		internal string GetHrefBase()
		{
			return hrefBase;
		}

		internal string GetFragmentId()
		{
			return fragmentId;
		}

        /// <summary>
        /// Gets or sets the value for the label attribute.
        /// </summary>
		public string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}

		/// <summary>
		/// Only the first "#" separates the fragment, which is unescaped. Without a fragment, the
		/// previous fragmentId is kept.
		/// </summary>
		private void ParseHref()
		{
			String hreff = Href;
			String[] pair = hreff.Split(new char[]{'#'});
			this.hrefBase = pair[0];
			if(pair.Length > 1)
			{
                fragmentId = Uri.UnescapeDataString(pair[1]);
			}
		}

	}
}
