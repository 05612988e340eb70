using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an Arc element of type PresentationArc.
	/// </summary>
	public class PresentationArc : Arc
	{
		private PresentationLink presentationLink;
		private Uri preferredLabel;

		internal PresentationArc()
		{
		}

		internal PresentationArc(XmlNode node, PresentationLink link):base(node)
		{
			String ppLabel = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901476690));
			if(!string.IsNullOrEmpty(ppLabel))
			{
				// The value must be an absolute uri; a relative one makes the constructor throw.
				preferredLabel = new Uri(ppLabel);
			}
			this.presentationLink = link;
		}

		internal PresentationLink GetPresentationLink()
		{
			return presentationLink;
		}

        /// <summary>
        /// Gets or sets the value of preferredLabel attribute of this presentation arc. This attribute indicates whether labels are to be
		/// used in place of the title attribute. It is NOT a Uri value referencing the node label directly.
        /// </summary>
		public Uri PreferredLabel
		{
			get
			{
				return preferredLabel;
			}
			set
			{
				preferredLabel = value;
			}
		}

        /// <summary>
        /// Retrieves all the Loc elements from the parent PresentationLink
        /// whose label is equal to the "from" attribute value  of this arc element.
        /// </summary>
        /// <returns>A collection of Loc elements.</returns>
		public List<LocatorElement> GetFromLocs()
		{
			if(presentationLink == null || string.IsNullOrEmpty(From))
				return null;

			List<LocatorElement> list = new List<LocatorElement>();
			foreach(LocatorElement loc in presentationLink.Locators)
			{
				if(loc.Label.Equals(From))
				{
					list.Add(loc);
				}
			}
			return list;
		}

        /// <summary>
        /// Retrieves all the Loc elements from the associated PresentationLink
        /// whose label is equal to the "to" attribute value of this arc element.
        /// </summary>
        /// <returns>A collection of Loc elements.</returns>
		public List<LocatorElement> GetToLocs()
		{
			if(presentationLink == null || string.IsNullOrEmpty(To))
				return null;

			List<LocatorElement> list = new List<LocatorElement>();
			foreach(LocatorElement loc in presentationLink.Locators)
			{
				if(loc.Label.Equals(To))
				{
					list.Add(loc);
				}
			}
			return list;
		}
	}
}
