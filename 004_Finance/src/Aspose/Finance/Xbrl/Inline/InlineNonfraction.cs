/*
 * Holds one non-fraction inline fact: its text value plus format, scale, sign, precision,
 * decimals, unit and context references, order, target id and tuple reference id. Two constructors
 * map the attributes of a library DOM Element or a System.Xml XmlNode onto these fields, and a
 * third copies them from a DOM Item. Precision and decimals each keep three pieces of state: the
 * number, an infinite flag and a set flag. This lets callers tell an absent attribute apart from a
 * value of 0. Setting UnitRef or ContextRef gives the object an id if it lacks one and copies that
 * id into the string field.
 */
namespace Aspose.Finance.Xbrl.Inline
{
	using System;
	using Aspose.Finance.Xbrl.Dom;
	using System.Xml;

	public class InlineNonfraction : InlineFact
	{
		private System.Xml.XmlQualifiedName format;

		private int scale;

		private string sign;

		private Unit unitRef;

		private string unitRefId;

		private int precision;

		/// <summary>
		/// When true, the precision field holds 0 and this flag, not the number, carries the
		/// meaning.
		/// </summary>
		private bool infinitePrecision;

		private int decimals;

		private bool infiniteDecimals;

		/// <summary>
		/// True once precision came from a non-empty attribute or any precision setter ran. It
		/// stays false when the attribute is missing or empty, which is how an absent precision
		/// differs from a precision of 0.
		/// </summary>
		private bool precisionSet;

		/// <summary>
		/// Same role as precisionSet, for decimals.
		/// </summary>
		private bool decimalsSet;

		private Context contextRef;

		private string contextRefId;

		private decimal order;

		private string targetId;

		private string tupleRefId;

		private string value;

		private Concept schemaConcept;

		private System.Xml.Schema.XmlSchemaType schemaType;

		internal InlineNonfraction()
		{
		}

		internal InlineNonfraction(Element element) : base(element)
		{
			// Value keeps the raw text; scale and sign are stored beside it and are not applied to
			// it here.
			this.value = element.TextContent;
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502356)))
				{
					this.contextRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502343)))
				{
					this.unitRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502389)))
				{
					// An empty attribute is ignored entirely, so precisionSet stays false.
					// Otherwise the value is either the string-table token that sets the infinite
					// flag, with precision forced to 0, or a number parsed by XbrlNames2.ParseInt,
					// with the infinite flag cleared.
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.precisionSet = true;
						if (attribute.Value.Equals(StringTable2.GetString(1901536228)))
						{
							this.infinitePrecision = true;
							this.precision = 0;
						}
						else
						{
							this.infinitePrecision = false;
							this.precision = XbrlNames2.ParseInt(attribute.Value);
						}
					}
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502373)))
				{
					// Decimals follow the precision rules. An empty value is ignored, the infinite
					// token sets infiniteDecimals with decimals 0, and any other value is parsed
					// as an int.
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.decimalsSet = true;
						if (attribute.Value.Equals(StringTable2.GetString(1901536228)))
						{
							this.infiniteDecimals = true;
							this.decimals = 0;
						}
						else
						{
							this.infiniteDecimals = false;
							this.decimals = XbrlNames2.ParseInt(attribute.Value);
						}
					}
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502290)))
				{
					// An empty format attribute leaves format null instead of passing an empty
					// string to ParseQualifiedName.
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.format = XbrlNames2.ParseQualifiedName(attribute.Value);
					}
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502273)))
				{
					// Unlike precision and decimals, scale has no set flag, so a missing scale and
					// a scale of 0 look the same.
					this.scale = XbrlNames2.ParseInt(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901477139)))
				{
					this.sign = attribute.Value;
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

		internal InlineNonfraction(XmlNode node) : base(node)
		{
			// Mirrors the Element constructor branch by branch; both must change together.
			this.value = node.InnerText;
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502356)))
				{
					this.contextRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502343)))
				{
					this.unitRefId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502389)))
				{
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.precisionSet = true;
						if (attribute.Value.Equals(StringTable2.GetString(1901536228)))
						{
							this.infinitePrecision = true;
							this.precision = 0;
						}
						else
						{
							this.infinitePrecision = false;
							this.precision = XbrlNames2.ParseInt(attribute.Value);
						}
					}
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502373)))
				{
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.decimalsSet = true;
						if (attribute.Value.Equals(StringTable2.GetString(1901536228)))
						{
							this.infiniteDecimals = true;
							this.decimals = 0;
						}
						else
						{
							this.infiniteDecimals = false;
							this.decimals = XbrlNames2.ParseInt(attribute.Value);
						}
					}
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502290)))
				{
					if (!string.IsNullOrEmpty(attribute.Value))
					{
						this.format = XbrlNames2.ParseQualifiedName(attribute.Value);
					}
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502273)))
				{
					this.scale = XbrlNames2.ParseInt(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901477139)))
				{
					this.sign = attribute.Value;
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
		/// Copies from a DOM Item. Decimals and precision are copied only when the item reports
		/// them as present, and they go through the public setters, so the set flags end up true in
		/// exactly those cases. For example, an item with infinite decimals yields InfiniteDecimals
		/// true, Decimals 0 and decimalsSet true.
		/// </summary>
		internal InlineNonfraction(Item item)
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

			if (item.HasDecimals())
			{
				if (item.InfiniteDecimals)
				{
					this.InfiniteDecimals = true;
				}
				else
				{
					this.Decimals = item.Decimals;
				}
			}

			if (item.HasPrecision())
			{
				if (item.InfinitePrecision)
				{
					this.InfinitePrecision = true;
					// Ends the constructor, so Precision is not also assigned when the item's
					// precision is infinite.
					return;
				}

				this.Precision = item.Precision;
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

		public int Scale
		{
			get
			{
				return this.scale;
			}

			set
			{
				this.scale = value;
			}
		}

		public string Sign
		{
			get
			{
				return this.sign;
			}

			set
			{
				this.sign = value;
			}
		}

		public Unit UnitRef
		{
			get
			{
				return this.unitRef;
			}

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

		internal void SetUnitRefId(string id)
		{
			this.unitRefId = id;
		}

		public int Precision
		{
			get
			{
				return this.precision;
			}

			// Any assignment marks precision as set. It does not clear infinitePrecision, so
			// moving from infinite to a finite value also needs InfinitePrecision set to false.
			set
			{
				this.precision = value;
				this.precisionSet = true;
			}
		}

		public bool InfinitePrecision
		{
			get
			{
				return this.infinitePrecision;
			}

			// Assigning false still marks precision as set; only SetPrecisionSet(false) returns it
			// to the unset state.
			set
			{
				this.infinitePrecision = value;
				this.precisionSet = true;
			}
		}

		public int Decimals
		{
			get
			{
				return this.decimals;
			}

			set
			{
				this.decimals = value;
				this.decimalsSet = true;
			}
		}

		public bool InfiniteDecimals
		{
			get
			{
				return this.infiniteDecimals;
			}

			// Like InfinitePrecision, any assignment, even false, marks decimals as set and leaves
			// the decimals number untouched.
			set
			{
				this.infiniteDecimals = value;
				this.decimalsSet = true;
			}
		}

		internal bool IsPrecisionSet()
		{
			return this.precisionSet;
		}

		/// <summary>
		/// Sets only the flag; precision and infinitePrecision keep their values.
		/// </summary>
		internal void SetPrecisionSet(bool isSet)
		{
			this.precisionSet = isSet;
		}

		internal bool IsDecimalsSet()
		{
			return this.decimalsSet;
		}

		internal void SetDecimalsSet(bool isSet)
		{
			this.decimalsSet = isSet;
		}

		public Context ContextRef
		{
			get
			{
				return this.contextRef;
			}

			// As with UnitRef, a context without an Id gets one from XbrlNames2.NewArcId, written
			// onto the Context object itself. That Id is then copied into contextRefId.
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
