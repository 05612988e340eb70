using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an Extended link element of type Label
	/// </summary>
	public class LabelLink
	{
		private string role;
		private List<LocatorElement> locators;
		private List<LabelArc> labelArcs;
		private List<Label> labels;

		internal LabelLink()
		{
		}

		/// <summary>
		/// Child nodes are sorted by local name only, so the namespace is not checked and unknown
		/// children are skipped.
		/// </summary>
		internal LabelLink(XmlNode element)
		{
			String roleAttribute = XbrlNames2.GetAttributeValue(element, StringTable2.fmp(1901502095));
			if(!string.IsNullOrEmpty(roleAttribute))
				role = roleAttribute;

			foreach (XmlNode childNode in element.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901571060)))
                {
                    Locators.Add(new LocatorElement(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901476995)))
                {
                    LabelArcs.Add(new LabelArc(childNode, this));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901461983)))
                {
                    Labels.Add(new Label(childNode));
                }
            }
		}
        /// <summary>
        /// Gets or sets the role of this label link.
        /// </summary>
		public  string Role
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
        /// Gets the Loc elements of this label link.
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
        /// Gets the LabelArc elements of this label link.
        /// </summary>
		public List<LabelArc> LabelArcs
		{
			get
			{
				if(labelArcs == null)
				{
					labelArcs = new List<LabelArc>();
				}
				return labelArcs;
			}
		}

        /// <summary>
        /// Gets the Label elements of this label link.
        /// </summary>
		public List<Label> Labels
		{
			get
			{
				if(labels == null)
				{
					labels = new List<Label>();
				}
				return labels;
			}
		}
	}
}
