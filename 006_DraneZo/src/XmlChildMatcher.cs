/*
 * Scans an XML node's direct children for the configured names. Each match becomes a ConfigNode
 * from ElementFactory7, which is given the owner as parent and reads that child. After the scan
 * the matched element is added to the target's children.
 */
using System;
using System.Xml;

internal sealed class XmlChildMatcher : ICloneable
{
    private readonly string[] names;

    private ConfigNode matchedElement;

    private ConfigNode owner;

    internal XmlChildMatcher(string[] names, ConfigNode affect)
    {
        this.names = names;
        owner = affect;
    }

    public ConfigNode GetOwner()
    {
        return owner;
    }

    public void SetOwner(ConfigNode value)
    {
        owner = value;
    }

    internal ConfigNode GetMatchedElement()
    {
        return matchedElement;
    }

    internal void SetMatchedElement(ConfigNode value)
    {
        matchedElement = value;
    }

    internal void ReadChildren(XmlContext operators, XmlNode node, ElementBase8 target)
    {
        foreach (XmlNode childNode in node.ChildNodes)
        {
            var flag = false;
            XmlNode xmlNode = childNode;
            int i = 0;
            // The first name equal to the child's name wins, and the search for that child stops
            // there.
            while (i < names.Length)
            {
                var text2 = names[i];
                if (xmlNode.Name == text2)
                {
                    flag = true;
                    matchedElement = ElementFactory7.dneg().dneh(text2, Flag.Create);
                    break;
                }

                i++;
            }

            if (flag)
            {
                GetMatchedElement().SetParent(owner);
                GetMatchedElement().__n4deed728285d7e8fddd012cd(operators, xmlNode);
            }
        }

        // matchedElement is replaced on every match, so only the element made for the last
        // matching child is added.
        if (GetMatchedElement() != null)
        {
            target.GetChildren().gfql(GetMatchedElement());
        }
    }

    public object Clone()
    {
        // MemberwiseClone shares the names array and the owner; only the matched element is
        // cloned.
        var obj = (XmlChildMatcher)MemberwiseClone();
        if (obj.GetMatchedElement() != null)
        {
            obj.SetMatchedElement((ConfigNode)matchedElement.Clone());
        }

        return obj;
    }
}
