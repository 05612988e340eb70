/*
 * Describes one element declared in an XBRL taxonomy schema. The constructor copies the id, name,
 * abstract flag, type name and namespace from an XmlSchemaElement and resolves the schema type
 * through the owning SchemaRef. It then classifies the element by substitution group, period type
 * and balance type, reading the last two from the element's unhandled attributes. Those attribute
 * names are built from the prefix the SchemaRef maps to a namespace, so the expected name follows
 * the prefix the schema declares. GetLabel asks the SchemaRef's collection for labels tied to this
 * concept and falls back step by step to the element name. IsNumericType walks the schema type's
 * derivation chain.
 */
namespace Aspose.Finance.Xbrl
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;

    public class Concept
    {
        /// <summary>
        /// Owning schema reference, used for prefix lookup, type resolution and, through
        /// GetSchemaRefCollection, for label lookup. ReadPeriodType, ReadBalanceType, the dimension
        /// branch of ReadSubstitutionGroup and GetLabel all dereference it.
        /// </summary>
        private SchemaRef schemaRef;
        private string name;
        private string namespaceUri;
        private string id;
        private bool isAbstract;
        private ElementSubstitutionGroup substitutionGroup;
        /// <summary>
        /// Filled from an attribute in ReadSubstitutionGroup or through SetTypedDomain. Whether it
        /// is null or empty decides IsExplicitDimension versus IsTypedDimension.
        /// </summary>
        private string typedDomain;
        private ElementPeriodType periodType;
        private ElementBalanceType balanceType;
        private XmlQualifiedName schemaTypeName;
        /// <summary>
        /// Resolved from schemaTypeName only when a SchemaRef is supplied; otherwise it stays null,
        /// and IsNumericType then returns false.
        /// </summary>
        private XmlSchemaType schemaType;

        internal Concept(SchemaRef schemaRef, XmlSchemaElement element)
        {
            Id = element.Id;
            Name = element.Name;
            IsAbstract = element.IsAbstract;
            // The type name must be stored before the lookup below, because that lookup reads the
            // field and not the element.
            SetSchemaTypeName(element.SchemaTypeName);
            this.schemaRef = schemaRef;
            namespaceUri = element.QualifiedName.Namespace;
            if (this.schemaRef != null)
            {
                schemaType = this.schemaRef.GetSchemaType(schemaTypeName);
            }
            ReadSubstitutionGroup(element);
            ReadPeriodType(element);
            ReadBalanceType(element);
        }

        private void ReadPeriodType(XmlSchemaElement element)
        {
            // Attributes are matched on their full Name, prefix included. When the SchemaRef knows
            // a prefix for this namespace, the expected name is that prefix plus a fixed suffix;
            // otherwise a bare fixed name is used.
            string prefix = schemaRef.FindPrefixForNamespace(XbrlNames2.XbrlToken01);
            string attributeName;
            if (prefix == null)
            {
                attributeName = StringTable2.fmp(1901570965);
            }
            else
            {
                attributeName = prefix + StringTable2.fmp(1901570948);
            }
            // Reset before scanning, so a missing attribute or a null UnhandledAttributes array
            // leaves Unknown.
            PeriodType = ElementPeriodType.Unknown;
            if (element.UnhandledAttributes != null)
            {
                foreach (XmlAttribute attribute in element.UnhandledAttributes)
                {
                    // Only the first attribute whose name matches is used. string.Equals here is
                    // ordinal and case-sensitive.
                    if (attribute.Name.Equals(attributeName))
                    {
                        ParsePeriodType(attribute.Value);
                        break;
                    }
                }
            }
        }

        private void ParsePeriodType(string value)
        {
            // Any value other than the two recognised strings leaves Unknown, including one that
            // differs only in case or surrounding whitespace.
            PeriodType = ElementPeriodType.Unknown;
            if (value.Equals(StringTable2.fmp(1901570998)))
            {
                PeriodType = ElementPeriodType.Instant;
                return;
            }
            if (value.Equals(StringTable2.fmp(1901570980)))
            {
                PeriodType = ElementPeriodType.Duration;
            }
        }

        private void ReadBalanceType(XmlSchemaElement element)
        {
            // Uses the same prefix-aware name building and first-match scan as ReadPeriodType,
            // with its own pair of attribute names. An absent or unrecognised value leaves
            // Unknown.
            string prefix = schemaRef.FindPrefixForNamespace(XbrlNames2.XbrlToken01);
            string attributeName;
            if (prefix == null)
            {
                attributeName = StringTable2.fmp(1901570901);
            }
            else
            {
                attributeName = prefix + StringTable2.fmp(1901570883);
            }
            BalanceType = ElementBalanceType.Unknown;
            if (element.UnhandledAttributes != null)
            {
                foreach (XmlAttribute attribute in element.UnhandledAttributes)
                {
                    if (attribute.Name.Equals(attributeName))
                    {
                        ParseBalanceType(attribute.Value);
                        break;
                    }
                }
            }
        }

        private void ParseBalanceType(string value)
        {
            BalanceType = ElementBalanceType.Unknown;
            if (value.Equals(StringTable2.fmp(1901570928)))
            {
                BalanceType = ElementBalanceType.Debit;
                return;
            }
            if (value.Equals(StringTable2.fmp(1901570940)))
            {
                BalanceType = ElementBalanceType.Credit;
            }
        }

        private void ReadSubstitutionGroup(XmlSchemaElement element)
        {
            XmlQualifiedName group = element.SubstitutionGroup;
            SubstitutionGroup = ElementSubstitutionGroup.Unknown;
            // An empty name with an empty namespace means the element declares no substitution
            // group, so it stays Unknown and no typed-domain lookup is attempted.
            if (group.Name.Length == 0 && group.Namespace.Length == 0)
            {
                return;
            }
            // Only four name and namespace pairs are recognised: two in the XbrlToken01 namespace
            // and two in XbrlToken03. Any other group stays Unknown, including one that only
            // derives from these through further substitution.
            if (group.Namespace.Equals(XbrlNames2.XbrlToken01) && group.Name.Equals(StringTable2.fmp(1901570923)))
            {
                SubstitutionGroup = ElementSubstitutionGroup.Item;
            }
            else if (group.Namespace.Equals(XbrlNames2.XbrlToken01) && group.Name.Equals(StringTable2.fmp(1901570836)))
            {
                SubstitutionGroup = ElementSubstitutionGroup.Tuple;
            }
            else if (group.Namespace.Equals(XbrlNames2.XbrlToken03) && group.Name.Equals(StringTable2.fmp(1901570816)))
            {
                SubstitutionGroup = ElementSubstitutionGroup.DimensionItem;
            }
            else if (group.Namespace.Equals(XbrlNames2.XbrlToken03) && group.Name.Equals(StringTable2.fmp(1901570868)))
            {
                SubstitutionGroup = ElementSubstitutionGroup.HypercubeItem;
            }
            // Only dimension items look for the typed-domain attribute. The prefix here is looked
            // up for the XbrlToken03 namespace, not XbrlToken01.
            if (SubstitutionGroup == ElementSubstitutionGroup.DimensionItem)
            {
                string prefix = schemaRef.FindPrefixForNamespace(XbrlNames2.XbrlToken03);
                string attributeName;
                if (prefix == null)
                {
                    attributeName = StringTable2.fmp(1901570856);
                }
                else
                {
                    attributeName = prefix + StringTable2.fmp(1901570783);
                }
                if (element.UnhandledAttributes != null)
                {
                    foreach (XmlAttribute attribute in element.UnhandledAttributes)
                    {
                        if (attribute.Name.Equals(attributeName))
                        {
                            // The first matching attribute wins. Without one, typedDomain stays
                            // null and the concept reports as an explicit dimension.
                            SetTypedDomain(attribute.Value);
                            break;
                        }
                    }
                }
            }
        }

        internal SchemaRef GetSchemaRef()
        {
            return schemaRef;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string NamespaceUri
        {
            get
            {
                return namespaceUri;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public bool IsAbstract
        {
            get
            {
                return isAbstract;
            }
            set
            {
                isAbstract = value;
            }
        }

        public ElementSubstitutionGroup SubstitutionGroup
        {
            get
            {
                return substitutionGroup;
            }
            set
            {
                substitutionGroup = value;
            }
        }

        public bool IsDimension
        {
            get
            {
                return substitutionGroup == ElementSubstitutionGroup.DimensionItem;
            }
        }

        /// <summary>
        /// Explicit and typed dimensions differ only in whether typedDomain is null or empty;
        /// IsDimension is true for both.
        /// </summary>
        public bool IsExplicitDimension
        {
            get
            {
                return substitutionGroup == ElementSubstitutionGroup.DimensionItem && string.IsNullOrEmpty(typedDomain);
            }
        }

        public bool IsTypedDimension
        {
            get
            {
                return substitutionGroup == ElementSubstitutionGroup.DimensionItem && !string.IsNullOrEmpty(typedDomain);
            }
        }

        internal string GetTypedDomain()
        {
            return typedDomain;
        }

        internal void SetTypedDomain(string value)
        {
            typedDomain = value;
        }

        public ElementPeriodType PeriodType
        {
            get
            {
                return periodType;
            }
            set
            {
                periodType = value;
            }
        }

        public ElementBalanceType BalanceType
        {
            get
            {
                return balanceType;
            }
            set
            {
                balanceType = value;
            }
        }

        internal XmlQualifiedName GetSchemaTypeName()
        {
            return schemaTypeName;
        }

        internal void SetSchemaTypeName(XmlQualifiedName value)
        {
            schemaTypeName = value;
        }

        internal XmlSchemaType GetSchemaType()
        {
            return schemaType;
        }

        internal void SetSchemaType(XmlSchemaType value)
        {
            schemaType = value;
        }

        /// <summary>
        /// Chooses a label text in this order: the first label whose role matches preferredLabel
        /// (XbrlToken39 when preferredLabel is null or empty), then the first label whose label id
        /// matches a fixed string, then the first label in the list. For example, labels with roles
        /// A and B and preferredLabel B give B's text; preferredLabel C with no id match gives A's
        /// text.
        /// </summary>
        public string GetLabel(string preferredLabel)
        {
            string result = null;
            List<Label> labels = schemaRef.GetSchemaRefCollection().GetLabels(this);
            if (labels.Count > 0)
            {
                if (string.IsNullOrEmpty(preferredLabel))
                {
                    preferredLabel = XbrlNames2.XbrlToken39;
                }
                foreach (Label label in labels)
                {
                    if (StringUtil.EqualsCurrent(label.Role, preferredLabel))
                    {
                        result = label.Text;
                        break;
                    }
                }
                if (result == null)
                {
                    foreach (Label label in labels)
                    {
                        if (StringUtil.EqualsCurrent(label.GetLabelId(), StringTable2.fmp(1901570805)))
                        {
                            result = label.Text;
                            break;
                        }
                    }
                    if (result == null)
                    {
                        result = labels[0].Text;
                    }
                }
            }
            // Also catches a matched label whose text is empty, so the concept's Name is returned
            // rather than an empty string.
            if (string.IsNullOrEmpty(result))
            {
                result = Name.ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns true when the name of the schema type, or of any type it derives from by
        /// restriction or extension, appears in XbrlNames2.SecondaryRoles. For example, if type T
        /// restricts U and U's name is listed, T fails the first check and the loop finds U on its
        /// first step. Any exception raised during the walk is reported as false.
        /// </summary>
        internal bool IsNumericType()
        {
            try
            {
                if (schemaType == null)
                {
                    return false;
                }
                string typeName = GetTypeName(schemaType);
                if (XbrlNames2.SecondaryRoles.Contains(typeName))
                {
                    return true;
                }
                bool found = false;
                XmlSchemaType baseType;
                // Each step climbs one base type. The walk ends when GetBaseType returns null,
                // which happens at the first type derived some other way or with no base.
                for (baseType = GetBaseType(schemaType); baseType != null; baseType = GetBaseType(baseType))
                {
                    typeName = GetTypeName(baseType);
                    if (XbrlNames2.SecondaryRoles.Contains(typeName))
                    {
                        found = true;
                        break;
                    }
                }
                return found;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Falls back to the local part of QualifiedName when Name is null or empty. The comparison
        /// with null goes through XmlQualifiedName's overloaded != operator.
        /// </summary>
        private string GetTypeName(XmlSchemaType type)
        {
            string typeName = type.Name;
            if (string.IsNullOrEmpty(type.Name) && type.QualifiedName != (XmlQualifiedName)null)
            {
                typeName = type.QualifiedName.Name;
            }
            return typeName;
        }

        /// <summary>
        /// Follows only restriction and extension. Every other derivation method yields null, and
        /// that null is what stops the loop in IsNumericType.
        /// </summary>
        private XmlSchemaType GetBaseType(XmlSchemaType type)
        {
            if (type == null)
            {
                return null;
            }
            if (type.DerivedBy == XmlSchemaDerivationMethod.Restriction || type.DerivedBy == XmlSchemaDerivationMethod.Extension)
            {
                return type.BaseXmlSchemaType;
            }
            return null;
        }
    }
}
