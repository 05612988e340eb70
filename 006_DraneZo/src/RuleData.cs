/*
 * Holds values read from one XML element. FromXml creates an empty instance, and ReadNodes walks
 * the element's direct children, matching each local name case-insensitively against names from
 * StringDecoder2. The matched children fill two numeric fields, a header parsed by
 * XmlSettings.FromXml, three lists of child texts, and a list of ElementInfo built by
 * ElementInfo.aobr. The getters and setters store and return the given references as they are.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class RuleData
{
    private uint sequence;
    private XmlSettings header;
    private string[] names;
    private string[] aliases;
    private string[] descriptions;
    private ElementInfo[] items;
    /// <summary>
    /// Stays null unless a matching child parses as a uint, whereas sequence is left at 0 in that
    /// case.
    /// </summary>
    private uint? revision;

    internal uint GetSequence()
    {
        return sequence;
    }

    internal void SetSequence(uint value)
    {
        sequence = value;
    }

    internal XmlSettings GetHeader()
    {
        return header;
    }

    internal void SetHeader(XmlSettings value)
    {
        header = value;
    }

    internal string[] GetNames()
    {
        return names;
    }

    internal void SetNames(string[] value)
    {
        names = value;
    }

    internal string[] GetAliases()
    {
        return aliases;
    }

    internal void SetAliases(string[] value)
    {
        aliases = value;
    }

    internal string[] GetDescriptions()
    {
        return descriptions;
    }

    internal void SetDescriptions(string[] value)
    {
        descriptions = value;
    }

    internal ElementInfo[] GetItems()
    {
        return items;
    }

    internal void SetItems(ElementInfo[] value)
    {
        items = value;
    }

    internal uint? GetRevision()
    {
        return revision;
    }

    internal void SetRevision(uint? value)
    {
        revision = value;
    }

    internal static RuleData FromXml(XmlNode node)
    {
        RuleData data = new RuleData();
        // ReadNodes sets every array property, so a node with no matching children still yields
        // empty arrays rather than null.
        RuleData.ReadNodes(node, data);
        return data;
    }

    private static void ReadNodes(XmlNode node, RuleData data)
    {
        // Repeated text and item children accumulate in these lists in document order. Repeated
        // sequence, header or revision children overwrite each other, so the last one wins.
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        List<string> list3 = new List<string>();
        List<ElementInfo> list4 = new List<ElementInfo>();
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            bool flag = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952974), StringComparison.OrdinalIgnoreCase);
            if (flag)
            {
                uint num;
                // Example: "42" sets sequence to 42, while "-1", "4294967296" or "abc" fail to
                // parse and leave it unchanged.
                bool flag2 = uint.TryParse(xmlNode.InnerText, out num);
                if (flag2)
                {
                    data.SetSequence(num);
                }
            }
            else
            {
                bool flag3 = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952990), StringComparison.OrdinalIgnoreCase);
                if (flag3)
                {
                    // Each matching header child replaces the previous header with a freshly
                    // parsed XmlSettings.
                    data.SetHeader(XmlSettings.FromXml(xmlNode));
                }
                else
                {
                    bool flag4 = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580953007), StringComparison.OrdinalIgnoreCase);
                    if (flag4)
                    {
                        list.Add(xmlNode.InnerText);
                    }
                    else
                    {
                        bool flag5 = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580953023), StringComparison.OrdinalIgnoreCase);
                        if (flag5)
                        {
                            list2.Add(xmlNode.InnerText);
                        }
                        else
                        {
                            bool flag6 = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952649), StringComparison.OrdinalIgnoreCase);
                            if (flag6)
                            {
                                list3.Add(xmlNode.InnerText);
                            }
                            else
                            {
                                bool flag7 = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952667), StringComparison.OrdinalIgnoreCase);
                                if (flag7)
                                {
                                    list4.Add(ElementInfo.aobr(xmlNode));
                                }
                                else
                                {
                                    uint num = 0u;
                                    // The && lets TryParse run only for a matching name, so
                                    // revision is set only when such a child's text is a valid
                                    // uint.
                                    bool flag8 = xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952676), StringComparison.OrdinalIgnoreCase) && uint.TryParse(xmlNode.InnerText, out num);
                                    if (flag8)
                                    {
                                        data.SetRevision(new uint?(num));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The lists become arrays only after the loop has seen every child.
        data.SetNames(list.ToArray());
        data.SetAliases(list2.ToArray());
        data.SetDescriptions(list3.ToArray());
        data.SetItems(list4.ToArray());
    }
}
