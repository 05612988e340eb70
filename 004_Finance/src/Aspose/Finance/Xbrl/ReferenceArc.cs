using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Wrapper for reference arc in reference link.
	/// </summary>
	public class ReferenceArc : Arc
	{
		private ReferenceLink link;

		internal ReferenceArc() : base()
		{ }

		internal ReferenceArc(XmlNode node, ReferenceLink link)
			: base(node)
		{
			this.link = link;
		}

		internal ReferenceLink GetReferenceLink()
		{
			return this.link;
		}

		/// <summary>
		/// Returns a list of all locators referenced by the source (from) of the arc.
		/// </summary>
		public List<LocatorElement> GetFromLocs()
		{
			// Returns null, not an empty list, when there is no owning link or no "from" label.
			// Callers must check for null.
			if (this.link == null || string.IsNullOrEmpty(this.From))
			{
				return null;
			}

			List<LocatorElement> locs = new List<LocatorElement>();
			foreach (LocatorElement loc in link.Locators)
			{
				// Matching is exact and ordinal on the label. A locator with a null Label would
				// throw here.
				if (loc.Label.Equals(this.From))
				{
					locs.Add(loc);
				}
			}

			return locs;
		}

		/// <summary>
		/// Returns all references of target (to) of ReferenceArc.
		/// </summary>
		public List<Reference> GetToRefereces()
		{
			// Same null rules as GetFromLocs. A reference with a null Label would throw on Equals.
			if (this.link == null || string.IsNullOrEmpty(this.To))
			{
				return null;
			}

			List<Reference> refs = new List<Reference>();
			foreach (Reference refr in link.References)
			{
				if (refr.Label.Equals(this.To))
				{
					refs.Add(refr);
				}
			}

			return refs;
		}
	}
}
