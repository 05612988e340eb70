/*
 * Holds one inline relationship between two reference ids: an arcrole, a link role, an order, and
 * the from and to ids. It is built empty or from the attributes of a System.Xml XmlNode or a
 * library DOM Element, matched by local name. The two parsing constructors map the same names to
 * the same fields, and any other attribute is skipped.
 */
namespace Aspose.Finance.Xbrl.Inline
{
	using Aspose.Finance.Xbrl.Dom;
	using System.Xml;

	public class InlineRelationship
	{
		/// <summary>
		/// Arcrole and link role start from string-table defaults, so a relationship without those
		/// attributes keeps the defaults rather than null.
		/// </summary>
		private string arcrole = StringTable2.GetString(1901570426);

		private string fromRefsId;

		private string linkRole = StringTable2.GetString(1901547537);

		/// <summary>
		/// Stays 0 when no order attribute is present.
		/// </summary>
		private decimal order;

		private string toRefsId;

		internal InlineRelationship()
		{
		}

		internal InlineRelationship(XmlNode node)
		{
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901571237)))
				{
					this.arcrole = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502011)))
				{
					this.fromRefsId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901501992)))
				{
					this.linkRole = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901571190)))
				{
					this.order = XbrlNames2.ParseDecimal(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901501913)))
				{
					this.toRefsId = attribute.Value;
				}
			}
		}

		/// <summary>
		/// Same mapping as the XmlNode constructor; change both together.
		/// </summary>
		internal InlineRelationship(Element element)
		{
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901571237)))
				{
					this.arcrole = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502011)))
				{
					this.fromRefsId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901501992)))
				{
					this.linkRole = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901571190)))
				{
					this.order = XbrlNames2.ParseDecimal(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901501913)))
				{
					this.toRefsId = attribute.Value;
				}
			}
		}

		public string Arcrole
		{
			get
			{
				return this.arcrole;
			}

			set
			{
				this.arcrole = value;
			}
		}

		public string FromRefsId
		{
			get
			{
				return this.fromRefsId;
			}

			set
			{
				this.fromRefsId = value;
			}
		}

		public string LinkRole
		{
			get
			{
				return this.linkRole;
			}

			set
			{
				this.linkRole = value;
			}
		}

		public decimal Order
		{
			get
			{
				return this.order;
			}

			set
			{
				this.order = value;
			}
		}

		public string ToRefsId
		{
			get
			{
				return this.toRefsId;
			}

			set
			{
				this.toRefsId = value;
			}
		}
	}
}
