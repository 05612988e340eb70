using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an Arc element of type LabelArc
	/// </summary>
	public class LabelArc : Arc
	{
		private LabelLink labelLink;

		internal LabelArc()
		{
		}

		internal LabelArc(XmlNode node, LabelLink ll):base(node)
		{
			this.labelLink = ll;
		}

		internal LabelLink GetLabelLink()
		{
			return labelLink;
		}

        /// <summary>
        /// Retrieves all the Loc elements from the associated LabelLink
        /// whose label is equal to the "from" attribute value  of this arc element.
        /// </summary>
        /// <returns>A collection of Loc elements.</returns>
		public List<LocatorElement> GetFromLocs()
		{
			if(labelLink == null || string.IsNullOrEmpty(From))
				return null;

			List<LocatorElement> list = new List<LocatorElement>();
			foreach(LocatorElement loc in labelLink.Locators)
			{
				if(loc.Label.Equals(From))
				{
					list.Add(loc);
				}
			}
			return list;
		}
        
        /// <summary>
        /// Retrieves all the Label elements from the associated LabelLink
        /// whose label is equal to the "to" attribute value of this arc element.
        /// </summary>
        /// <returns>A collection of Label elements.</returns>
		public List<Label> GetToLabels()
		{
			if(labelLink == null || string.IsNullOrEmpty(To))
				return null;

			List<Label> list = new List<Label>();
			foreach(Label label in labelLink.Labels)
			{
				if(label.Label.Equals(To))
				{
					list.Add(label);
				}
			}
			return list;
		}
	}
}
