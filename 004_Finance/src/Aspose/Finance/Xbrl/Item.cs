/*
 * Models one XBRL item fact, built either from a concept, from an item node in a parsed instance
 * document, or from an inline nonfraction, fraction or nonnumeric element. Each resolved Context
 * and Unit is kept paired with its id string, and precision and decimals each carry an infinite
 * flag plus a "has" flag that parsing and the setters raise. The concept's XmlSchemaType is looked
 * up in its schema ref's type dictionary, and the type queries answer by checking that type and
 * the bases it was derived from by restriction or extension.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using Aspose.Finance.Xbrl.Inline;


namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a fact of type item.
	/// </summary>
	public class Item : Fact
	{
		private Context context;
		/// <summary>
		/// Kept in step with context: the ContextRef setter copies the context's id here, and the
		/// XML constructor clears it when the id does not resolve.
		/// </summary>
		internal string contextRefId;
		private Unit unit;
		private string unitRefId;
		private int precision;
		/// <summary>
		/// When true, precision is held at 0 and carries no meaning; hasPrecision separately
		/// records whether any precision was given.
		/// </summary>
		private bool infinitePrecision;
		private int decimals;
		private bool infiniteDecimals;
		/// <summary>
		/// Raised by parsing a non-empty attribute or by either precision setter, and lowered only
		/// through SetHasPrecision.
		/// </summary>
		private bool hasPrecision;
		private bool hasDecimals;
		private bool nilSpecified;
		private string itemValue;
		private Concept schemaConcept;
		private XmlSchemaType schemaType;

		/// <summary>
		/// Initializes a new instance of the Item class.
		/// </summary>
		/// <param name="concept">The concept.</param>
		public Item(Concept concept) 
		{
			// The name is built only when the concept and its schema reference are present.
			if(concept != null && concept.GetSchemaRef() != null)
			{
				String prefix = concept.GetSchemaRef().GetSchemaRefCollection().GetOrAddNamespacePrefix(concept.NamespaceUri);
				Name = new QualifiedName(concept.Name, prefix, concept.NamespaceUri);
			}

			// Stored even when null or without a schema ref; in that case Name stays unset and
			// schemaType stays null.
			this.schemaConcept = concept;
            

			if(concept != null)
			{
				SchemaRef sr = concept.GetSchemaRef();
                // ContainsKey is checked first, so a type name missing from the dictionary leaves
                // schemaType null instead of throwing.
                if (sr != null && sr.GetSchemaTypes().ContainsKey(concept.GetSchemaTypeName()))
                {
                    schemaType = sr.GetSchemaTypes()[concept.GetSchemaTypeName()];
                }
			}

		}

		/// <summary>
		/// The node's InnerText becomes the value, and its attributes are scanned once, matched by
		/// local name alone except for nil, which also checks the namespace.
		/// </summary>
		internal Item(XbrlInstance instance, Concept concept, XmlNode item):base(item)
		{
			
				
			itemValue = item.InnerText;
			this.schemaConcept = concept;

			if(concept != null)
			{
				SchemaRef sr = concept.GetSchemaRef();
                if (sr != null && sr.GetSchemaTypes().ContainsKey(concept.GetSchemaTypeName()))
                {
                    schemaType = sr.GetSchemaTypes()[concept.GetSchemaTypeName()];
                }
			}

			foreach (XmlAttribute xmlattribute in item.Attributes)
			{
				if(xmlattribute.LocalName.Equals(StringTable2.fmp(1901502356)))
				{
					contextRefId = xmlattribute.Value;
					if(!string.IsNullOrEmpty(contextRefId))
					{
						// Resolved through the instance; an id it cannot resolve ends with both
						// context and contextRefId null.
						context = instance.GetContextById(contextRefId);
                        // Remove local id ref, when unable to find it.
                        if (context == null)
                        {
                            contextRefId = null;
                        }
					}

				}

				if(xmlattribute.LocalName.Equals(StringTable2.fmp(1901502343)))
				{
					unitRefId = xmlattribute.Value;
					if(!string.IsNullOrEmpty(unitRefId))
					{
						unit = instance.GetUnitById(unitRefId);
                        // Remove local id ref, when unable to find it.
                        if (unit == null)
                        {
                            unitRefId = null;
                        }
					}
				}

				if(xmlattribute.LocalName.Equals(StringTable2.fmp(1901502389)))
				{

					// An empty value is ignored and leaves hasPrecision false; any value other
					// than the infinite marker goes through XbrlNames2.ParseInt.
					if(!string.IsNullOrEmpty(xmlattribute.Value))					
					{
						hasPrecision = true;
						// The same table string marks infinity for both precision and decimals,
						// and the number is zeroed so no stale value remains.
						if(xmlattribute.Value.Equals(StringTable2.fmp(1901536228)))
						{
							infinitePrecision = true;
							precision = 0;
						}
						else
						{
						
							infinitePrecision = false;
							precision = XbrlNames2.ParseInt(xmlattribute.Value);
						}
					}
				}

				if(xmlattribute.LocalName.Equals(StringTable2.fmp(1901502373)))
				{

					if(!string.IsNullOrEmpty(xmlattribute.Value))					
					{
						hasDecimals = true;
						if(xmlattribute.Value.Equals(StringTable2.fmp(1901536228)))
						{
							infiniteDecimals = true;
							decimals = 0;
						}
						else
						{
						
							infiniteDecimals = false;
							decimals = XbrlNames2.ParseInt(xmlattribute.Value);
						}
					}
				}

				// Nil counts only when the attribute is in the expected namespace; only a true
				// value sets the flag.
				if(xmlattribute.NamespaceURI.Equals(XbrlNames2.XbrlToken66) && xmlattribute.LocalName.Equals(StringTable2.fmp(1901477131)))
				{
					string nilValue = xmlattribute.Value.Trim();
					// Only "true" or "1" after trimming set the flag; anything else clears it, and
					// a later nil attribute overwrites an earlier one.
					nilSpecified = nilValue == "true" || nilValue == "1";
				}
			}
		}

		/// <summary>
		/// Copies through the public setters, so an id-less context or unit receives a generated
		/// id, and the has-flags are raised only when the inline element reports decimals or
		/// precision as set.
		/// </summary>
		internal Item(Aspose.Finance.Xbrl.Inline.InlineNonfraction item)
		{
			this.Name = item.Name;
			this.Id = item.Id;
			this.Value = item.Value;
			this.schemaConcept = item.SchemaConcept;
			this.schemaType = item.GetSchemaType();

			if(item.ContextRef != null)
				this.ContextRef = item.ContextRef;
			if(item.UnitRef != null)
				this.UnitRef = item.UnitRef;

			//
			// Decimals & Precision
			//

			if(item.IsDecimalsSet())
			{
				// Infinite wins: the numeric Decimals is then not copied and stays 0.
				if(item.InfiniteDecimals)
					this.InfiniteDecimals = true;
				else
					this.Decimals = item.Decimals;
			}
			
			if(item.IsPrecisionSet())
			{
				if(item.InfinitePrecision)
					this.InfinitePrecision = true;
				else
					this.Precision = item.Precision;
			}

		}

		/// <summary>
		/// Same copy as the nonfraction case but without decimals or precision, so both has-flags
		/// stay false.
		/// </summary>
		internal Item(Aspose.Finance.Xbrl.Inline.InlineFraction item)
		{
			this.Name = item.Name;
			this.Id = item.Id;
			this.Value = item.Value;
			this.schemaConcept = item.SchemaConcept;
			this.schemaType = item.GetSchemaType();

			if(item.ContextRef != null)
				this.ContextRef = item.ContextRef;
			if(item.UnitRef != null)
				this.UnitRef = item.UnitRef;

		}

		/// <summary>
		/// Joins the element's value with its continuation fragments in list order, skipping empty
		/// fragments.
		/// </summary>
		internal Item(Aspose.Finance.Xbrl.Inline.InlineNonnumeric item, List<InlineContinuation> continuations)
		{
			this.Name = item.Name;
			this.Id = item.Id;
			 
			String val = item.Value;
			if(continuations != null && continuations.Count > 0)
			{
				// ii counts pieces already in val; at 0 the next fragment is appended with no
				// separator. E.g. value "A" with fragments "B", "", "C" gives A+sep+B+sep+C, while
				// an empty value with "B", "C" gives B+sep+C.
				int ii = 1;
				if(string.IsNullOrEmpty(val))
				{
					val = string.Empty;
					ii = 0;
				}
				foreach(InlineContinuation cn in continuations)
				{
					if(!string.IsNullOrEmpty(cn.Value))
					{
						if(ii == 0)
							val += cn.Value;
						else
							val = val + StringTable2.fmp(1901583366)  + cn.Value;
						
						ii = ii + 1;
					}
				}
			}
			
			this.Value = val;
			this.schemaConcept = item.SchemaConcept;
			this.schemaType = item.GetSchemaType();

			// No UnitRef is copied here, so unit and unitRefId stay null.
			if(item.ContextRef != null)
				this.ContextRef = item.ContextRef;
		}
        /// <summary>
        /// Gets or sets the context of this item.
        /// </summary>
		public Context ContextRef
		{
			get
			{
				return context;
			}
			// A null value throws when Id is read. An empty Id is replaced with a generated one,
			// which changes the Context object itself.
			set
			{
				context = value;
				if(string.IsNullOrEmpty(context.Id))
				{
					context.Id = XbrlNames2.NewArcId();
				}
				contextRefId = context.Id;
			}
		}

		internal string GetContextRefId()
		{
			return contextRefId;
		}

		internal void SetContextRefId(string value)
		{
			this.contextRefId = value;
		}



        /// <summary>
        /// Gets or sets the unit of this item.
        /// </summary>
		public Unit UnitRef
		{
			get
			{
				return unit;
			}
			// Same as ContextRef, except new ids come from NewLinkId.
			set
			{
				unit = value;
				if(string.IsNullOrEmpty(unit.Id))
				{
					unit.Id = XbrlNames2.NewLinkId();
				}
				unitRefId = unit.Id;
			}
		}

		internal string GetUnitRefId()
		{
			return unitRefId;
		}

		internal void SetUnitRefId(string value)
		{
			this.unitRefId = value;
		}

        /// <summary>
        /// Gets or sets the precision value of this item.
        /// </summary>
		public int Precision
		{
			get
			{
				return precision;
			}
			// Setting a finite value leaves infinitePrecision as it was, so an item marked
			// infinite stays infinite until that flag is set false.
			set
			{
				precision = value;
				hasPrecision = true;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the precision of this item is infinite.
        /// </summary>
        public bool InfinitePrecision
		{
			get
			{
				return infinitePrecision;
			}
			// Setting false still raises hasPrecision, so even clearing the flag marks precision
			// as present.
			set
			{
				infinitePrecision = value;
				hasPrecision = true;
			}
		}

        /// <summary>
        /// Gets or sets the decimals value of this item.
        /// </summary>
		public int Decimals
		{
			get
			{
				return decimals;
			}
			set
			{
				decimals = value;
				hasDecimals = true;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the decimals value of this item is infinite.
        /// </summary>
        public bool InfiniteDecimals
		{
			get
			{
				return infiniteDecimals;
			}
			set
			{
				infiniteDecimals = value;
				hasDecimals = true;
			}
		}

		internal bool HasPrecision()
		{
			return hasPrecision;
		}

		internal void SetHasPrecision(bool value)
		{
			this.hasPrecision = value;
		}

		internal bool HasDecimals()
		{
			return hasDecimals;
		}

		internal void SetHasDecimals(bool value)
		{
			this.hasDecimals = value;
		}

        /// <summary>
        /// Gets or sets a value indicating whether the value of this item is a nil.
        /// </summary>
		public bool NilSpecified
		{
			get
			{
				return nilSpecified;
			}
			set
			{
				nilSpecified = value;
			}
		}
        /// <summary>
        /// Gets or sets the value of this item.
        /// </summary>
		public string Value
		{
			get
			{
				return itemValue;
			}
			set
			{
				itemValue = value;
			}
		}
        /// <summary>
        /// Gets the schema concept corresponding to this item.
        /// </summary>
		public Concept SchemaConcept
		{
			get
			{
				return schemaConcept;
			}
		}

        internal XmlSchemaType GetSchemaType()
		{
			return schemaType;
		}

		internal void SetSchemaType(XmlSchemaType value)
		{
			this.schemaType = value;
		}

		/// <summary>
		/// Each of these five checks schemaType against one fixed table name through IsNamedType,
		/// which looks only at the type and its direct base.
		/// </summary>
		internal bool IsNamedTypeA()
		{
			return IsNamedType(StringTable2.fmp(1901477173));
		}

		internal bool IsNamedTypeB()
		{
			return IsNamedType(StringTable2.fmp(1901477162));
		}

		internal bool IsNamedTypeC()
		{
			return IsNamedType(StringTable2.fmp(1901477087));
		}

		internal bool IsNamedTypeD()
		{
			return IsNamedType(StringTable2.fmp(1901551281));
		}

		internal bool IsNamedTypeE()
		{
			return IsNamedType(StringTable2.fmp(1901477106));
		}

		/// <summary>
		/// Determines if the Item is a text block item.
		/// </summary>
		public bool IsTextBlock()
		{
			bool blockItem = false;

			// Needs a concept as well as a schema type; the namespace test is a prefix match
			// against XbrlNames2.XbrlToken20.
			if(SchemaConcept != null && IsNamedTypeInNamespace(StringTable2.fmp(1901477099), XbrlNames2.XbrlToken20))
			{
				blockItem = true;
			}
		
			return blockItem;
		}

		/// <summary>
		/// Walks from schemaType up through every restriction or extension base until GetBaseType
		/// returns null, returning true at the first name found in XbrlNames2.SecondaryRoles; any
		/// exception during the walk gives false.
		/// </summary>
		internal bool DerivesFromKnownType()
		{
			try
			{

				if(schemaType == null)			
					return false;

				string ename = GetTypeName(schemaType);

				if(XbrlNames2.SecondaryRoles.Contains(ename))
					return true;

				bool val = false;
				XmlSchemaType bt;
				for(bt = GetBaseType(schemaType); bt != null; bt = GetBaseType(bt))
				{
					ename = GetTypeName(bt);
					if(XbrlNames2.SecondaryRoles.Contains(ename))
					{
						val = true;
						break;
					}
				}

				return val;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Anonymous types have an empty Name, so the qualified name's local part is used instead;
		/// the result can still be empty.
		/// </summary>
		private string GetTypeName(XmlSchemaType value)
		{
			string ename = value.Name;
			if(string.IsNullOrEmpty(value.Name) && value.QualifiedName != null)
			{
				ename = value.QualifiedName.Name;
			}
			return ename;
		}

        /// <summary>
        /// Unlike DerivesFromKnownType this checks only two levels. A null schemaType.Name makes
        /// Equals throw, which the catch turns into false.
        /// </summary>
        private bool IsNamedType(string name)
		{
			try
			{
				if(schemaType == null)
					return false;
			
				if(schemaType.Name.Equals(name))
					return true;

				XmlSchemaType bt = GetBaseType(schemaType);
				if(bt != null && bt.Name == name)
					return true;

				return false;
			}
			catch
			{
				return false;
			}
		}
        
		private bool IsNamedTypeInNamespace(string name, string uri)
		{
			try
			{
				if(schemaType == null)
					return false;
			
				// StartsWith makes this a prefix match, so any namespace that begins with uri
				// counts.
				if(schemaType.Name.Equals(name) && schemaType.QualifiedName.Namespace.StartsWith(uri))
					return true;

				XmlSchemaType bt = GetBaseType(schemaType);
				if(bt != null && !string.IsNullOrEmpty(bt.Name) && bt.Name.Equals(name) && bt.QualifiedName.Namespace.StartsWith(uri))
					return true;

				return false;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// Only restriction and extension yield a base; any other derivation method, including
		/// none, returns null and ends the walks above.
		/// </summary>
		private XmlSchemaType GetBaseType(XmlSchemaType xmlsl)
		{
			if(xmlsl == null)
				return null;

			if(xmlsl.DerivedBy == XmlSchemaDerivationMethod.Restriction || xmlsl.DerivedBy == XmlSchemaDerivationMethod.Extension)
				return xmlsl.BaseXmlSchemaType;
			return null;
		}
	}
}
