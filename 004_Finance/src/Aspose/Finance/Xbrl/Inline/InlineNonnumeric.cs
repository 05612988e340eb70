/*
 * Holds one non-numeric inline fact: its text, a context reference, a format name, order, target
 * id, tuple reference id, a continuation id and an escape flag. Both parsing constructors read the
 * same attributes, one from a System.Xml XmlNode and one from a library DOM Element. The third
 * constructor copies from a DOM Item, taking only name, id, value, schema data and context. Unlike
 * the numeric fact classes, it has no unit reference.
 */
namespace Aspose.Finance.Xbrl.Inline
{
	using Aspose.Finance.Xbrl.Dom;
	using System.Xml;

	public class InlineNonnumeric : InlineFact
	{
		private string continuedAt;

		/// <summary>
		/// False unless the matching attribute is present and parsed as true by
		/// XbrlNames2.ParseBoolean.
		/// </summary>
		private bool escape;

		private System.Xml.XmlQualifiedName format;

		private Context contextRef;

		internal string contextRefId;

		private decimal order;

		private string targetId;

		private string tupleRefId;

		private string value;

		private Concept schemaConcept;

		private System.Xml.Schema.XmlSchemaType schemaType;

		internal InlineNonnumeric()
		{
		}

		internal InlineNonnumeric(XmlNode node) : base(node)
		{
			// The text is stored unchanged whatever the escape flag says; nothing here acts on
			// escape or continuedAt.
			this.value = node.InnerText;
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502356)))
				{
					this.contextRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502290)))
				{
					// An empty format attribute leaves format null.
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.format = XbrlNames2.ParseQualifiedName(attribute.Value);
					}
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
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901477217)))
				{
					this.continuedAt = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901477148)))
				{
					this.escape = XbrlNames2.ParseBoolean(attribute.Value);
				}
			}
		}

		internal InlineNonnumeric(Element element) : base(element)
		{
			// Reads text with GetTextContent, while the XmlNode constructor uses InnerText; keep
			// the attribute branches of both in step.
			this.value = element.GetTextContent();
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502356)))
				{
					this.contextRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502290)))
				{
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.format = XbrlNames2.ParseQualifiedName(attribute.Value);
					}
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
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901477217)))
				{
					this.continuedAt = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901477148)))
				{
					this.escape = XbrlNames2.ParseBoolean(attribute.Value);
				}
			}
		}

		/// <summary>
		/// Besides name, id, value and schema data, only context is copied; format, escape,
		/// continuedAt, order and target stay at their defaults. The null check guards the
		/// ContextRef setter, which reads the new value's Id.
		/// </summary>
		internal InlineNonnumeric(Item item)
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
		}

		public string ContinuedAt
		{
			get
			{
				return this.continuedAt;
			}

			set
			{
				this.continuedAt = value;
			}
		}

		public bool Escape
		{
			get
			{
				return this.escape;
			}

			set
			{
				this.escape = value;
			}
		}

		public System.Xml.XmlQualifiedName Format
		{
			get
			{
				return this.format;
			}

			set
			{
				this.format = value;
			}
		}

		public Context ContextRef
		{
			get
			{
				return this.contextRef;
			}

			// A context with an empty Id gets one from XbrlNames2.NewArcId, written on the Context
			// object itself, and that Id is then copied to contextRefId.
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
		/// Changes only the id string; the Context object is left in place.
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

		/// <summary>
		/// Returns the same concept as SchemaConcept, since both read one field.
		/// </summary>
		public Concept SchemaElement
		{
			get
			{
				return this.schemaConcept;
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
