/*
 * Holds the dimension members of a context's scenario, read from either a Dom Element tree or a
 * System.Xml node. Each reader resolves explicit members into a pair of concepts, and typed
 * members into a dimension concept plus the member element, through the SchemaRefCollection. Each
 * reader also stores the scenario as its source node. The parameterless constructor leaves both
 * fields empty, and the list is created on first access.
 */
namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class ContextSenario
    {
        private List<DimensionMember> dimensionMembers;
        /// <summary>
        /// Holds the scenario element or node after parsing, or whatever SetSourceNode stores. It
        /// is typed as object so either tree kind fits.
        /// </summary>
        private object sourceNode;

        public ContextSenario()
        {
        }

        /// <summary>
        /// Applies the same rules as ContextEntity's Element segment reader. An explicit member
        /// needs both the dimension attribute and the member text to resolve to concepts, a typed
        /// member keeps the first entry of ChildElements, and unresolved entries are dropped
        /// without error.
        /// </summary>
        internal ContextSenario(SchemaRefCollection schemas, Element scenario)
        {
            foreach (Element child in scenario.ChildElements)
            {
                // The first test accepts a LocalName that still carries a prefix: it must contain
                // the separator string and split on ':' into the fixed prefix and the member-kind
                // name. The second test accepts the bare name.
                if ((child.LocalName.IndexOf(StringTable2.fmp(1901543926)) != -1 && child.LocalName.Split(new char[] { ':' })[0] == StringTable2.fmp(1901570581) && child.LocalName.Split(new char[] { ':' })[1] == StringTable2.fmp(1901543934)) || child.LocalName.Equals(StringTable2.fmp(1901543934)))
                {
                    foreach (Attr attribute in child.Attributes)
                    {
                        if (attribute.LocalName.Equals(StringTable2.fmp(1901543829)))
                        {
                            string dimensionName = attribute.Value;
                            if (!string.IsNullOrEmpty(dimensionName))
                            {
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
                    // A child already handled as an explicit member skips the typed-member test.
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
                            if (dimension != null && child.HasChildNodes && child.ChildElements[0].NodeType == 1)
                            {
                                DimensionMemberList.Add(new DimensionMember(dimension, child.ChildElements[0]));
                            }
                        }
                    }
                }
            }
            sourceNode = scenario;
        }

        /// <summary>
        /// Matches children by exact local name only.
        /// </summary>
        internal ContextSenario(SchemaRefCollection schemas, XmlNode scenario)
        {
            foreach (XmlNode child in scenario.ChildNodes)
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
                            // The member is added whenever the dimension concept resolves. With no
                            // child nodes its typed element is null; otherwise the first child
                            // node is wrapped whatever its node type.
                            if (child.HasChildNodes)
                            {
                                typedElement = new Element(child.ChildNodes[0]);
                            }
                            DimensionMemberList.Add(new DimensionMember(dimension, typedElement));
                        }
                    }
                }
            }
            sourceNode = scenario;
        }

        /// <summary>
        /// Reading this on an empty scenario creates an empty list, and later reads return that
        /// same list.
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

        internal object GetSourceNode()
        {
            return sourceNode;
        }

        internal void SetSourceNode(object value)
        {
            sourceNode = value;
        }
    }
}
