/*
 * Reads an XML manifest into arrays of headers, footers, styles, classes and sections plus a name,
 * and offers id lookups over them. Load finds the first top-level node with the expected name.
 * ParseNode fills the arrays from matching child elements and takes the name from an attribute.
 * The three Build*Index methods flatten nested groups into dictionaries keyed by a numeric id,
 * built on first use and then cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

#pragma warning disable 1591

sealed class ManifestModel
{
    private iih[] headers;
    private ChildElementList[] footers;
    private ElementGroup2[] styles;
    private ItemCollection14[] classes;
    private ItemCollection16[] sections;
    private string name;
    /// <summary>
    /// Lazily built caches that are never rebuilt, so replacing styles, sections or classes after
    /// the first lookup leaves the index showing the old items.
    /// </summary>
    private Dictionary<uint, XmlRecordReader> ruleIndex;
    private Dictionary<uint, ChildItem2> sectionIndex;
    private Dictionary<uint, XmlDeviceSettings> classIndex;

    internal iih[] GetHeaders() => headers;

    internal void SetHeaders(iih[] value)
    {
        headers = value;
    }

    internal ChildElementList[] GetFooters() => footers;

    internal void SetFooters(ChildElementList[] value)
    {
        footers = value;
    }

    internal ElementGroup2[] GetStyles() => styles;

    internal void SetStyles(ElementGroup2[] value)
    {
        styles = value;
    }

    internal ItemCollection14[] GetClasses() => classes;

    internal void SetClasses(ItemCollection14[] value)
    {
        classes = value;
    }

    internal ItemCollection16[] GetSections() => sections;

    internal void SetSections(ItemCollection16[] value)
    {
        sections = value;
    }

    internal string GetName() => name;

    internal void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// Flattens every rule of every style group, keyed by GetSequence. A later rule with the same
    /// sequence overwrites an earlier one, and null styles give an empty index.
    /// </summary>
    internal Dictionary<uint, XmlRecordReader> BuildRuleIndex()
    {
        if (ruleIndex != null)
        {
            return ruleIndex;
        }

        ruleIndex = new Dictionary<uint, XmlRecordReader>();
        if (GetStyles() != null)
        {
            ElementGroup2[] array = GetStyles();
            foreach (ElementGroup2 group in array)
            {
                XmlRecordReader[] array2 = group.GetElements();
                foreach (XmlRecordReader rule in array2)
                {
                    ruleIndex[rule.GetSequence()] = rule;
                }
            }
        }

        return ruleIndex;
    }

    /// <summary>
    /// Returns null for an unknown id rather than throwing; the first call builds the index.
    /// </summary>
    internal XmlRecordReader FindRule(uint id)
    {
        if (BuildRuleIndex().TryGetValue(id, out var value))
        {
            return value;
        }

        return null;
    }

    internal Dictionary<uint, ChildItem2> BuildSectionIndex()
    {
        if (sectionIndex != null)
        {
            return sectionIndex;
        }

        sectionIndex = new Dictionary<uint, ChildItem2>();
        if (GetSections() != null)
        {
            ItemCollection16[] array = GetSections();
            foreach (ItemCollection16 section in array)
            {
                ChildItem2[] array2 = section.GetItems();
                foreach (ChildItem2 item in array2)
                {
                    // Keyed by dkyx; for a repeated id the last item seen wins.
                    sectionIndex[item.dkyx()] = item;
                }
            }
        }

        return sectionIndex;
    }

    internal ChildItem2 FindSection(uint id)
    {
        if (BuildSectionIndex().TryGetValue(id, out var value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Same scheme for classes, keyed by each entry's GetIndex.
    /// </summary>
    internal Dictionary<uint, XmlDeviceSettings> BuildClassIndex()
    {
        if (classIndex != null)
        {
            return classIndex;
        }

        classIndex = new Dictionary<uint, XmlDeviceSettings>();
        if (GetClasses() != null)
        {
            ItemCollection14[] array = GetClasses();
            foreach (ItemCollection14 collection in array)
            {
                XmlDeviceSettings[] array2 = collection.GetEntries();
                foreach (XmlDeviceSettings entry in array2)
                {
                    classIndex[entry.GetIndex()] = entry;
                }
            }
        }

        return classIndex;
    }

    /// <summary>
    /// Returns null when ChildParser.cemc finds nothing for the resource. Otherwise the resource
    /// stream is parsed, and it is disposed even if parsing throws.
    /// </summary>
    internal static ManifestModel Load(ItemSequence sequence, string resourceName, string[] paths)
    {
        CipherHeader header = ChildParser.cemc(sequence, resourceName, paths);
        if (header == null)
        {
            return null;
        }

        using (ResourceStream stream = header.bkwg())
        {
            return Load(stream);
        }
    }

    internal static ManifestModel Load(Stream stream)
    {
        XmlNode xmlNode = null;
        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver set, external resources referenced by the XML are not fetched.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(stream);
        System.Collections.IEnumerator enumerator = xmlDocument.ChildNodes.GetEnumerator();
        try
        {
            // Only top-level nodes are scanned, with a case-insensitive name check. The first
            // match is parsed; null comes back if none matches.
            while (enumerator.MoveNext())
            {
                xmlNode = (XmlNode)enumerator.Current;
                if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455191), StringComparison.OrdinalIgnoreCase))
                {
                    return ParseNode(xmlNode);
                }
            }
        }
        finally
        {
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        return null;
    }

    internal static ManifestModel ParseNode(XmlNode node)
    {
        // Children are parsed before attributes. The two steps set different fields, so the model
        // ends with all five arrays set and the name possibly null.
        ManifestModel model = new ManifestModel();
        ParseChildren(node, model);
        ParseAttributes(node, model);
        return model;
    }

    private static void ParseChildren(XmlNode node, ManifestModel model)
    {
        List<iih> list = new List<iih>();
        List<ChildElementList> list2 = new List<ChildElementList>();
        List<ElementGroup2> list3 = new List<ElementGroup2>();
        List<ItemCollection14> list4 = new List<ItemCollection14>();
        List<ItemCollection16> list5 = new List<ItemCollection16>();
        // Child elements with any other name are skipped. Each recognised kind goes through its
        // own factory, keeping document order within that kind.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844455169), StringComparison.OrdinalIgnoreCase))
            {
                list.Add(iih.cdha(childNode));
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455283), StringComparison.OrdinalIgnoreCase))
            {
                list2.Add(ChildElementList.FromXml(childNode));
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455263), StringComparison.OrdinalIgnoreCase))
            {
                list3.Add(ElementGroup2.FromXml(childNode));
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844997559), StringComparison.OrdinalIgnoreCase))
            {
                list4.Add(ItemCollection14.FromXmlNode(childNode));
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455248), StringComparison.OrdinalIgnoreCase))
            {
                list5.Add(ItemCollection16.FromXml(childNode));
            }
        }

        // All five arrays are assigned even when empty, so a parsed model never holds a null
        // array.
        model.SetHeaders(list.ToArray());
        model.SetFooters(list2.ToArray());
        model.SetStyles(list3.ToArray());
        model.SetClasses(list4.ToArray());
        model.SetSections(list5.ToArray());
    }

    private static void ParseAttributes(XmlNode node, ManifestModel model)
    {
        System.Collections.IEnumerator enumerator = node.Attributes.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                XmlAttribute current = (XmlAttribute)enumerator.Current;
                // The name stays null when no attribute matches.
                if (current.LocalName.Equals(StringTable5.Lookup(-844454383), StringComparison.OrdinalIgnoreCase))
                {
                    model.SetName(current.Value);
                }
            }
        }
        finally
        {
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
