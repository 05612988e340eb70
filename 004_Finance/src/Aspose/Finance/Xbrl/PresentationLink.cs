using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an Extended link element of type Presentation
	/// </summary>
	public class PresentationLink
	{
		private string role;
		private List<LocatorElement> locators;
		private List<PresentationArc> presentationArcs;

		internal PresentationLink()
		{
		}

		internal PresentationLink(XmlNode element)
		{
			String roleAttribute = XbrlNames2.GetAttributeValue(element, StringTable2.fmp(1901502095));
			if(!string.IsNullOrEmpty(roleAttribute))
				role = roleAttribute;

			// As in the label link, only local names are compared, and other children are ignored.
			foreach (XmlNode childNode in element.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901571060)))
                {
                    Locators.Add(new LocatorElement(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901476681)))
                {
                    PresentationArcs.Add(new PresentationArc(childNode, this));
                }
            }
		}
        /// <summary>
        /// Gets or sets the value of this Presentation Link's role attribute.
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
        /// Gets the Locator elements of this presentation link.
        /// </summary>
		public List<LocatorElement> Locators
		{
			get
			{
				if(locators == null)
				{
					locators = new List<LocatorElement>();
				}
				return locators;
			}
		}

        /// <summary>
        /// Gets the Presentation arc element of this presentation link.
        /// </summary>
		public List<PresentationArc> PresentationArcs
		{
			get
			{
				if(presentationArcs == null)
				{
					presentationArcs = new List<PresentationArc>();
				}
				return presentationArcs;
			}
		}

	}
}
