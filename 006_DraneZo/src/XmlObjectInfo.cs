/*
 * Builds a name and an unsigned number from an XML node. The inner text of each child whose local
 * name is "title" (case-insensitive) becomes the name, and a "lang" attribute parsed as uint
 * becomes the number. When several match, the last one wins; when none match, the defaults remain,
 * null and 0. Each enumerator is disposed in a finally block if it implements IDisposable.
 */
using System;
using System.Collections;
using System.Xml;

internal sealed class XmlObjectInfo
{
    private string name;
    private uint objectNumber;

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal uint GetObjectNumber()
    {
        return objectNumber;
    }

    internal void SetObjectNumber(uint value)
    {
        objectNumber = value;
    }

    internal static XmlObjectInfo FromXmlNode(XmlNode node)
    {
        XmlObjectInfo info = new XmlObjectInfo();
        ReadName(node, info);
        ReadObjectNumber(node, info);
        return info;
    }

    private static void ReadName(XmlNode node, XmlObjectInfo info)
    {
        IEnumerator enumerator = node.ChildNodes.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                XmlNode child = (XmlNode)enumerator.Current;
                if (!child.LocalName.Equals("title", StringComparison.OrdinalIgnoreCase))
                    continue;
                info.SetName(child.InnerText);
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
    }

    private static void ReadObjectNumber(XmlNode node, XmlObjectInfo info)
    {
        // XmlNode.Attributes is null for nodes that are not elements, so passing such a node
        // throws here.
        IEnumerator enumerator = node.Attributes.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                XmlAttribute attribute = (XmlAttribute)enumerator.Current;
                if (!attribute.LocalName.Equals("lang", StringComparison.OrdinalIgnoreCase))
                    continue;
                uint number;
                // A value that is not a valid uint, such as "en" or "-1", leaves the earlier
                // number unchanged.
                if (uint.TryParse(attribute.Value, out number))
                    info.SetObjectNumber(number);
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
    }
}
