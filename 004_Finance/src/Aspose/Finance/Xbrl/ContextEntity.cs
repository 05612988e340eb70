/*
 * Holds the entity part of a context: an identifier with its scheme and a list of dimension
 * members found in the segment. Two parallel reader paths accept either the Dom Element tree or a
 * System.Xml node. Each passes the identifier child to ReadIdentifier and the segment child to
 * ReadSegment, which resolves qualified names through the SchemaRefCollection into Concept
 * objects. Segment parsing records the segment as the source node. The member list is created on
 * first access, so callers and the Add helpers never receive null from DimensionMemberList.
 */
namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class ContextEntity
    {
        private string identifier;
        private string identifierScheme;
        /// <summary>
        /// Holds the segment element or node after ReadSegment runs, or whatever SetSourceNode
        /// stores; it stays null when no segment was read. It is typed as object so either tree
        /// kind fits.
        /// </summary>
        private object sourceNode;
        private List<DimensionMember> dimensionMembers;

        public ContextEntity(string identifierScheme, string identifier)
        {
            this.identifierScheme = identifierScheme;
            this.identifier = identifier;
        }

        internal ContextEntity(SchemaRefCollection schemas, Element element)
        {
            foreach (Element child in element.ChildElements)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901543978)))
                {
                    ReadIdentifier(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543901)))
                {
                    ReadSegment(schemas, child);
                }
            }
        }

        internal ContextEntity(SchemaRefCollection schemas, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901543978)))
                {
                    ReadIdentifier(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543901)))
                {
                    ReadSegment(schemas, child);
                }
            }
        }

        public string Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }

        public string IdentifierScheme
        {
            get
            {
                return identifierScheme;
            }
            set
            {
                identifierScheme = value;
            }
        }

        internal object GetSourceNode()
        {
            return sourceNode;
        }

        internal void SetSourceNode(object value)
        {
            sourceNode = value;
        }

        /// <summary>
        /// Reading this on an entity with no dimensions creates an empty list, and later reads
        /// return that same list.
        /// </summary>
        public List<DimensionMember> DimensionMemberList
        {
            get
            {
                if (dimensionMembers == null)
                {
                    dimensionMembers = new List<DimensionMember>();
                }
                return dimensionMembers;
            }
        }

        /// <summary>
        /// The last matching scheme attribute wins, even an empty one. With no match,
        /// identifierScheme keeps its earlier value.
        /// </summary>
        private void ReadIdentifier(Element element)
        {
            identifier = element.TextContent;
            foreach (Attr attribute in element.Attributes)
            {
                if (attribute.LocalName.Equals(StringTable2.fmp(1901543883)))
                {
                    identifierScheme = attribute.Value;
                }
            }
        }

        /// <summary>
        /// Unlike the Element overload, a scheme that XbrlNames2.IsEmpty rejects leaves the earlier
        /// value in place instead of overwriting it.
        /// </summary>
        private void ReadIdentifier(XmlNode node)
        {
            identifier = node.InnerText;
            string scheme = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901543883));
            if (!XbrlNames2.IsEmpty(scheme))
            {
                identifierScheme = scheme;
            }
        }

        /// <summary>
        /// Handles two kinds of child. For an explicit member, the dimension attribute and the text
        /// content are both qualified names looked up as concepts. For a typed member, the
        /// dimension attribute is looked up and the first child element is kept as the value. A
        /// child matches either by exact local name or, when its LocalName contains the separator
        /// string, by splitting on ':' into a fixed prefix and that name. Any lookup that returns
        /// null or an empty value drops the member without error.
        /// </summary>
        private void ReadSegment(SchemaRefCollection schemas, Element segment)
        {
            foreach (Element child in segment.ChildElements)
            {
                if ((child.LocalName.IndexOf(StringTable2.fmp(1901543926)) != -1 && child.LocalName.Split(new char[] { ':' })[0] == StringTable2.fmp(1901570581) && child.LocalName.Split(new char[] { ':' })[1] == StringTable2.fmp(1901543934)) || child.LocalName.Equals(StringTable2.fmp(1901543934)))
                {
                    foreach (Attr attribute in child.Attributes)
                    {
                        if (attribute.LocalName.Equals(StringTable2.fmp(1901543829)))
                        {
                            string dimensionName = attribute.Value;
                            if (!string.IsNullOrEmpty(dimensionName))
                            {
                                // Both names are trimmed before lookup, so surrounding whitespace
                                // in the attribute value or the element text is tolerated.
                                Concept dimension = schemas.GetConceptByQualifiedName(dimensionName.Trim());
                                if (dimension != null)
                                {
                                    string memberName = child.TextContent;
                                    if (!string.IsNullOrEmpty(memberName))
                                    {
                                        Concept member = schemas.GetConceptByQualifiedName(memberName.Trim());
                                        if (member != null)
                                        {
                                            DimensionMemberList.Add(new DimensionMember(dimension, member));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A child handled as an explicit member is never also tested as a typed
                    // member.
                    continue;
                }
                if (child.LocalName.IndexOf(StringTable2.fmp(1901543926)) != -1 && child.LocalName.Split(new char[] { ':' })[0] == StringTable2.fmp(1901570581) && child.LocalName.Split(new char[] { ':' })[1] == StringTable2.fmp(1901543813) || child.LocalName.Equals(StringTable2.fmp(1901543813)))
                {
                    foreach (Attr attribute in child.Attributes)
                    {
                        if (!attribute.LocalName.Equals(StringTable2.fmp(1901543829)))
                        {
                            continue;
                        }
                        string dimensionName = attribute.Value;
                        if (!string.IsNullOrEmpty(dimensionName))
                        {
                            Concept dimension = schemas.GetConceptByQualifiedName(dimensionName.Trim());
                            // Only the first entry of ChildElements is considered; any later
                            // children are ignored.
                            if (dimension != null && child.HasChildNodes && child.ChildElements[0].NodeType == 1)
                            {
                                DimensionMemberList.Add(new DimensionMember(dimension, child.ChildElements[0]));
                            }
                        }
                    }
                }
            }
            sourceNode = segment;
        }

        /// <summary>
        /// Matches children by exact local name only, without the split-name test that the Element
        /// overload also applies.
        /// </summary>
        private void ReadSegment(SchemaRefCollection schemas, XmlNode segment)
        {
            foreach (XmlNode child in segment.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901543934)))
                {
                    string dimensionName = XbrlNames2.GetAttributeValue(child, StringTable2.fmp(1901543829));
                    if (!string.IsNullOrEmpty(dimensionName))
                    {
                        Concept dimension = schemas.GetConceptByQualifiedName(dimensionName.Trim());
                        if (dimension != null)
                        {
                            string memberName = child.InnerText;
                            if (!string.IsNullOrEmpty(memberName))
                            {
                                Concept member = schemas.GetConceptByQualifiedName(memberName.Trim());
                                if (member != null)
                                {
                                    DimensionMemberList.Add(new DimensionMember(dimension, member));
                                }
                            }
                        }
                    }
                    continue;
                }
                if (child.LocalName.Equals(StringTable2.fmp(1901543813)))
                {
                    string dimensionName = XbrlNames2.GetAttributeValue(child, StringTable2.fmp(1901543829));
                    if (!string.IsNullOrEmpty(dimensionName))
                    {
                        Concept dimension = schemas.GetConceptByQualifiedName(dimensionName.Trim());
                        if (dimension != null)
                        {
                            Element typedElement = null;
                            // A typed member is recorded only when the first child node is an
                            // element. A leading whitespace or comment node therefore means no
                            // member is added for that child.
                            if (child.HasChildNodes && child.ChildNodes[0].NodeType == XmlNodeType.Element)
                            {
                                // Wraps the System.Xml node in a Dom Element so both reader paths
                                // store the same member type.
                                typedElement = new Element(child.ChildNodes[0]);
                            }
                            if (typedElement != null)
                            {
                                DimensionMemberList.Add(new DimensionMember(dimension, typedElement));
                            }
                        }
                    }
                }
            }
            sourceNode = segment;
        }

        /// <summary>
        /// Adds the member directly, with no lookup, check or de-duplication, so the same dimension
        /// can appear more than once.
        /// </summary>
        internal void AddTypedMember(Concept dimension, Element typedElement)
        {
            DimensionMemberList.Add(new DimensionMember(dimension, typedElement));
        }

        internal void AddExplicitMember(Concept dimension, Concept member)
        {
            DimensionMemberList.Add(new DimensionMember(dimension, member));
        }
    }
}
