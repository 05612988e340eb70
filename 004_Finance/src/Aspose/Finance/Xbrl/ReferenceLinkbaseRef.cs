/*
 * Represents a reference linkbase reference that holds a ReferenceLink list, created on first use.
 * The href-only constructor runs a ReferenceLinkbaseWriter during construction, and the tracker
 * constructor only records the owning LinkbaseRefCollection.
 */
using System.Xml;
using System.Collections.Generic;
using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a XLink-extended simple link linking with referenceLinkbaseRef.
	/// </summary>
	public class ReferenceLinkbaseRef : LinkbaseRef
	{
		private List<ReferenceLink> referenceLinks;

		internal ReferenceLinkbaseRef(string href)
		{
			this.Href = href;
			// The writer gets this object and the href, and AddReferenceLinks is called with null
			// before the constructor returns.
			ReferenceLinkbaseWriter refLb = new ReferenceLinkbaseWriter(this, href);
			refLb.AddReferenceLinks(null);
		}

		internal ReferenceLinkbaseRef(string href, LinkbaseRefCollection tracker)
		{
			this.Href = href;
			this.SetOwningCollection(tracker);
		}

		internal ReferenceLinkbaseRef(XmlNode node)
			: base(node)
		{ }

		internal ReferenceLinkbaseRef(Element node)
			: base(node)
		{ }

		/// <summary>
		/// Gets the list of XbrlLink objects.
		/// </summary>
		public List<ReferenceLink> Links
		{
			get
			{
				// The list is created on first read, so Links never returns null.
				if (this.referenceLinks == null)
				{
					this.referenceLinks = new List<ReferenceLink>();
				}

				return this.referenceLinks;
			}
		}
	}
}
