/*
 * Holds one fraction-style inline fact: its text value, the ids of its unit and context, a decimal
 * order, a target id and a tuple reference id. It is built in one of three ways: from the
 * attributes of a library DOM Element, from the attributes of a System.Xml XmlNode, or by copying
 * a DOM Item. The reference ids and the resolved Unit and Context objects are kept side by side.
 * Setting UnitRef or ContextRef also rewrites the matching id, while the internal id setters
 * change only the id string and leave the object as it was.
 */
namespace Aspose.Finance.Xbrl.Inline
{
	using System;
	using Aspose.Finance.Xbrl.Dom;
	using System.Xml;

	public class InlineFraction : InlineFact
	{
		private Unit unitRef;

		private string unitRefId;

		private Context contextRef;

		internal string contextRefId;

		private decimal order;

		private string targetId;

		private string tupleRefId;

		private string value;

		private Concept schemaConcept;

		private System.Xml.Schema.XmlSchemaType schemaType;

		internal InlineFraction()
		{
		}

		internal InlineFraction(Element element) : base(element)
		{
			// The text content becomes Value as it is; nothing here parses it into a number.
			this.value = element.TextContent;
			// Attributes are matched by local name only, so the prefix does not matter. An
			// attribute that matches none of the names is skipped, and its field keeps its
			// default, such as an order of 0 or a null id.
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502343)))
				{
					this.unitRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502356)))
				{
					this.contextRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901571190)))
				{
					this.order = XbrlNames2.ParseDecimal(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502285)))
				{
					this.targetId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502328)))
				{
					this.tupleRefId = attribute.Value;
				}
			}
		}

		internal InlineFraction(XmlNode node) : base(node)
		{
			// Same attribute-to-field mapping as the Element constructor, read from InnerText and
			// the node's attributes; a change to one list of names needs the same change in the
			// other.
			this.value = node.InnerText;
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502343)))
				{
					this.unitRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502356)))
				{
					this.contextRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901571190)))
				{
					this.order = XbrlNames2.ParseDecimal(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502285)))
				{
					this.targetId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502328)))
				{
					this.tupleRefId = attribute.Value;
				}
			}
		}

		/// <summary>
		/// Copies from a DOM Item. Context and unit go through the property setters, so each gets
		/// an id if it had none and the id fields are filled. The null checks matter because those
		/// setters read the new value's Id.
		/// </summary>
		internal InlineFraction(Item item)
		{
			this.Name = item.Name;
			this.Id = item.Id;
			this.Value = item.Value;
			this.schemaConcept = item.SchemaConcept;
			this.schemaType = item.GetSchemaType();
			if (item.ContextRef != null)
			{
				this.ContextRef = item.ContextRef;
			}

			if (item.UnitRef != null)
			{
				this.UnitRef = item.UnitRef;
			}
		}

		public Unit UnitRef
		{
			get
			{
				return this.unitRef;
			}

			// An empty or null Id is replaced on the Unit object itself, using
			// XbrlNames2.NewLinkId, and then copied into unitRefId, so the unit and this fact end
			// up naming the same id.
			set
			{
				this.unitRef = value;
				if (string.IsNullOrEmpty(this.unitRef.Id))
				{
					this.unitRef.Id = XbrlNames2.NewLinkId();
				}

				this.unitRefId = this.unitRef.Id;
			}
		}

		internal string GetUnitRefId()
		{
			return this.unitRefId;
		}

		/// <summary>
		/// Changes only the id string; UnitRef keeps pointing at whatever Unit was set before.
		/// </summary>
		internal void SetUnitRefId(string id)
		{
			this.unitRefId = id;
		}

		public Context ContextRef
		{
			get
			{
				return this.contextRef;
			}

			set
			{
				this.contextRef = value;
				if (string.IsNullOrEmpty(this.contextRef.Id))
				{
					this.contextRef.Id = XbrlNames2.NewArcId();
				}

				this.contextRefId = this.contextRef.Id;
			}
		}

		internal string GetContextRefId()
		{
			return this.contextRefId;
		}

		/// <summary>
		/// Changes only the id string; ContextRef is not updated to match.
		/// </summary>
		internal void SetContextRefId(string id)
		{
			this.contextRefId = id;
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

		public string TargetId
		{
			get
			{
				return this.targetId;
			}

			set
			{
				this.targetId = value;
			}
		}

		public string TupleRefId
		{
			get
			{
				return this.tupleRefId;
			}

			set
			{
				this.tupleRefId = value;
			}
		}

		public string Value
		{
			get
			{
				return this.value;
			}

			set
			{
				this.value = value;
			}
		}

		public Concept SchemaConcept
		{
			get
			{
				return this.schemaConcept;
			}
		}

		internal void SetSchemaConcept(Concept concept)
		{
			this.schemaConcept = concept;
		}

		internal System.Xml.Schema.XmlSchemaType GetSchemaType()
		{
			return this.schemaType;
		}

		internal void SetSchemaType(System.Xml.Schema.XmlSchemaType type)
		{
			this.schemaType = type;
		}
	}
}
