/*
 * Represents a presentation linkbase reference that holds a PresentationLink list, created on
 * first use. The constructor chosen decides the setup: the href-only constructor runs a
 * PresentationLinkbaseLoader at once, and the tracker constructor only attaches the object to a
 * LinkbaseRefCollection.
 */
using Aspose.Finance.Xbrl.Dom;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an xlink:type="simple" element which has a value of "http://www.xbrl.org/2003/role/presentationLinkbaseRef".
	/// </summary>
	public class PresentationLinkbaseRef : LinkbaseRef
	{
		private List<PresentationLink> presentationLinks;

		internal PresentationLinkbaseRef(string href)
		{
			this.Href = href;
			// Only this constructor loads during construction. The loader gets this object and the
			// href, and LoadLinks is called with null.
			PresentationLinkbaseLoader presentationLb = new PresentationLinkbaseLoader(this, href);
			presentationLb.LoadLinks(null);
		}

		internal PresentationLinkbaseRef(string href, LinkbaseRefCollection tracker)
		{
			this.Href = href;
			this.SetOwningCollection(tracker);
		}

		internal PresentationLinkbaseRef(XmlNode node)
			: base(node)
		{ }

		internal PresentationLinkbaseRef(Aspose.Finance.Xbrl.Dom.Element node)
			: base(node)
		{ }

		/// <summary>
		/// Gets the collection of XbrlLink objects.
		/// </summary>
		public List<PresentationLink> Links
		{
			get
			{
				// The list is created on first read, so Links never returns null.
				if (this.presentationLinks == null)
				{
					this.presentationLinks = new List<PresentationLink>();
				}

				return this.presentationLinks;
			}
		}
	}
}
