/*
 * Builds an XmlLoader from an XmlNode in two passes. The first pass finds the first child whose
 * name matches a table string and passes that child's parsed children to csvr. The second pass
 * matches attributes by name, ignoring case: an unsigned index, a kind mapped to Start, Center or
 * End, a signed integer passed to csvv, and a raw string passed to csvx. The index is the only
 * field declared here, and the other values go to inherited members.
 */
using System;
using System.Xml;

internal sealed class XmlLoader : ElementBase18
    {
        private uint index;

        internal uint GetIndex()
        {
            return index;
        }

        internal void SetIndex(uint value)
        {
            index = value;
        }

        internal static XmlLoader FromXml(XmlNode node)
        {
            XmlLoader result = new XmlLoader();
            // Children are read before attributes, so whatever csvr sets is already in place when
            // the attribute setters run.
            ReadChildren(node, result);
            ReadAttributes(node, result);
            return result;
        }

        private static void ReadChildren(XmlNode node, XmlLoader loader)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                XmlNode result = childNode;
                if (result.LocalName.Equals(StringTable5.Lookup(-844457131), StringComparison.OrdinalIgnoreCase))
                {
                    loader.csvr(ElementBase18.cswa(result.ChildNodes));
                    // Only the first matching child is used, and later children with the same name
                    // are ignored.
                    break;
                }
            }
        }

        private static void ApplyKind(XmlLoader loader, XmlAttribute attribute)
        {
            // A value that matches none of the three strings leaves the kind unchanged.
            if (attribute.Value.Equals(StringTable5.Lookup(-845028658), StringComparison.OrdinalIgnoreCase))
            {
                loader.csvt(AttributeKind2.Start);
            }
            else if (attribute.Value.Equals(StringTable5.Lookup(-845087109), StringComparison.OrdinalIgnoreCase))
            {
                loader.csvt(AttributeKind2.Center);
            }
            else if (attribute.Value.Equals(StringTable5.Lookup(-845087231), StringComparison.OrdinalIgnoreCase))
            {
                loader.csvt(AttributeKind2.End);
            }
        }

        private static void ReadAttributes(XmlNode node, XmlLoader loader)
        {
            // The node must be an element, since XmlNode.Attributes is null for other node types;
            // attributes with other names are skipped.
            foreach (XmlAttribute attribute in node.Attributes)
            {
                XmlAttribute xmlAttribute = attribute;
                if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
                {
                    // Input such as "-1" or "abc" fails TryParse, which leaves the index at its
                    // previous value, 0 on a new loader.
                    if (uint.TryParse(xmlAttribute.Value, out var result))
                    {
                        loader.SetIndex(result);
                    }
                }
                else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844737472), StringComparison.OrdinalIgnoreCase))
                {
                    ApplyKind(loader, xmlAttribute);
                }
                else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845034253), StringComparison.OrdinalIgnoreCase))
                {
                    // The same rule applies here: "12" passes 12 to csvv, while "1.5" is ignored.
                    if (int.TryParse(xmlAttribute.Value, out var result2))
                    {
                        loader.csvv(result2);
                    }
                }
                else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457113), StringComparison.OrdinalIgnoreCase))
                {
                    // The value is passed unparsed, even when it is empty.
                    loader.csvx(xmlAttribute.Value);
                }
            }
        }
    }
