using Aspose.Finance.Xbrl.Dom;
using System;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>Represents ancestor class for simple XBRL links.</summary>
	public abstract class SimpleLink : Xlink
	{
		private String label;

		private String href;

		private String role;

		private String arcrole;

		private String title;

		private String show;

		private String actuate;

		#region Constructors
		/// <summary>Initializes a new instance of the SimpleLink class.</summary>
		public SimpleLink()
		{
			SetType(Xbrl.XlinkType.Simple);
		}

		/// <summary>
		/// Reads the attributes of a DOM element by local name. Attributes that are not recognized
		/// are ignored.
		/// </summary>
		internal SimpleLink(Element element) 
		{
			SetType(Xbrl.XlinkType.Simple);
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.fmp(1901502082)))
				{
					href = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.fmp(1901571237)))
				{
					arcrole = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.fmp(1901502095)))
				{
					role = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.fmp(1901571155)))
				{
					title = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.fmp(1901571167)))
				{
					show = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.fmp(1901571144)))
				{
					actuate = attribute.Value;
				}
			}
		}

		/// <summary>
		/// Reads from an XmlNode. Empty attribute values are skipped, so the fields stay null
		/// instead of becoming empty strings.
		/// </summary>
		internal SimpleLink(XmlNode node)
		{
			SetType(Xbrl.XlinkType.Simple);

			//attribute: xlink_href
			String hrefValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901502082));
			if (!XbrlNames2.IsEmpty(hrefValue))
			{
				href = hrefValue;
			}

			//attribute: xlink_arcrole
			String arcroleValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571237));
			if (!XbrlNames2.IsEmpty(arcroleValue))
			{
				arcrole = arcroleValue;
			}

			//attribute: xlink_role
			String stringa_Role = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901502095));
			if (!XbrlNames2.IsEmpty(stringa_Role))
			{
				role = stringa_Role;
			}

			//attribute: xlink_title
			String titleValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571155));
			if (!XbrlNames2.IsEmpty(titleValue))
			{
				title = titleValue;
			}

			//attribute: xlink_show
			String showValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571167));
			if (!XbrlNames2.IsEmpty(showValue))
			{
				show = showValue;
			}

			//attribute: xlink_actuate
			String actuateValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571144));
			if (!XbrlNames2.IsEmpty(actuateValue))
			{
				actuate = actuateValue;
			}
		}
		#endregion

		/// <summary>
		/// The label is kept apart from the parsed attributes. Neither constructor sets it.
		/// </summary>
		internal String GetLabel()
		{
			return label;
		}

		internal void SetLabel(String value)
		{
			label = value;
		}

		/// <summary>Gets the xlink:href attribute value for the simple link.</summary>
		public String Href
		{
			get { return href; }
			set { href = value; }
		}


		/// <summary>Gets the xlink:role attribute value for the simple link.</summary>
		public String Role
		{
			get { return role; }
			set { role = value; }
		}

		/// <summary>Gets the xlink:arcrole attribute value for the simple link.</summary>
		public String Arcrole
		{
			get { return arcrole; }
			set { arcrole = value; }
		}

		/// <summary>Gets the xlink:title attribute value for the simple link.</summary>
		public String Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary>Gets the xlink:show attribute value for the simple link.</summary>
		public String Show
		{
			get { return show; }
			set { show = value; }
		}

		/// <summary>Gets the xlink:actuate attribute value for the simple link.</summary>
		public String Actuate
		{
			get { return actuate; }
			set { actuate = value; }
		}
	}
}
