using System;
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Wraps a XLink-extended reference link element (ReferenceLink).
	/// </summary>
	public class ReferenceLink
	{
		private string role;
		private List<LocatorElement> locators;
		private List<ReferenceArc> referenceArcs;
		private List<Reference> references;

		internal ReferenceLink()
		{ }

		/// <summary>
		/// Children are sorted by local name only, so loc, arc and resource elements are picked up
		/// whatever their prefix. Any other child is ignored.
		/// </summary>
		internal ReferenceLink(XmlNode node)
		{
			string v = XbrlNames2.GetAttributeValue(node, XmlConstants.RoleAttr);
			if (!string.IsNullOrEmpty(v))
			{
				this.role = v;
			}

			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(XmlConstants.LocElement))
				{
					Locators.Add(new LocatorElement(childNode));
				}
				else if (childNode.LocalName.Equals(XmlConstants.ReferenceArcElement))
				{
					// The arc keeps this link so that it can resolve its from and to labels later.
					ReferenceArcs.Add(new ReferenceArc(childNode, this));
				}
				else if (childNode.LocalName.Equals(XmlConstants.ReferenceElement))
				{
					this.References.Add(new Reference(childNode));
				}
			}
		}

		/// <summary>
		/// Gets or sets the role of reference link.
		/// </summary>
		public string Role
		{
			get { return this.role; }
			set { this.role = value; }
		}

		/// <summary>
		/// Gets the list of locators.
		/// </summary>
		public List<LocatorElement> Locators
		{
			get
			{
				if (this.locators == null)
				{
					this.locators = new List<LocatorElement>();
				}

				return this.locators;
			}
		}

		/// <summary>
		/// Gets the list of reference arcs.
		/// </summary>
		public List<ReferenceArc> ReferenceArcs
		{
			get
			{
				if (this.referenceArcs == null)
				{
					this.referenceArcs = new List<ReferenceArc>();
				}

				return this.referenceArcs;
			}
		}

		/// <summary>
		/// Gets the list of references.
		/// </summary>
		public List<Reference> References
		{
			get
			{
				if (this.references == null)
				{
					this.references = new List<Reference>();
				}

				return this.references;
			}
		}
	}
}
