using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents XBRL link:labelLinkbaseRef element.
	/// </summary>
	public class LabelLinkbaseRef : LinkbaseRef
	{

		List<LabelLink> links;

		/// <summary>
		/// Initializes a new instance of the LabelLinkbaseRef class.
		/// </summary>
		/// <param name="href">Uri to the linkbase file.</param>
		internal LabelLinkbaseRef(string href)
		{            
			this.Href = href;
			LabelLinkbaseLoader lbh = new LabelLinkbaseLoader(this, href);
            lbh.LoadLabelLinks(null);
		}

		/// <summary>
		/// This constructor does not load anything; the caller must load links after adding the
		/// reference.
		/// </summary>
		internal LabelLinkbaseRef(string href, LinkbaseRefCollection parent)
		{
			this.Href = href;
			this.SetOwningCollection(parent);
		}

		internal LabelLinkbaseRef(XmlNode element):base(element)
		{
		}

		internal LabelLinkbaseRef(Element element)
			:base(element)
		{
		}
        /// <summary>
        /// Gets the link elements of this label link base.
        /// </summary>
		public List<LabelLink> Links
		{
			get
			{
				if(links == null)
				{
					links = new List<LabelLink>();
				}
				return links;
			}
		}
	}
}
