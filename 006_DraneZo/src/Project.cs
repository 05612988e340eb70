/*
 * Reads a project description from XML into a Project that holds parsed parts and plain text
 * fields. Loading runs from an archive entry, found by the given name or its fallbacks, to a
 * stream, and then to the first top-level node with the expected root name. Populate then sends
 * each child of that node to its parser, matching by case-insensitive local name. Every field
 * starts null and stays null when no matching child appears, and each Load overload returns null
 * when the entry or the root is not found.
 */
using System.Xml;

using System;
using System.IO;

internal sealed class Project
{
    internal IdentityInfo GetIdentity()
    {
        return identity;
    }

    internal void SetIdentity(IdentityInfo value)
    {
        identity = value;
    }

    internal XmlEntry[] GetSegments()
    {
        return segments;
    }

    internal void SetSegments(XmlEntry[] value)
    {
        segments = value;
    }

    internal DocumentNode3[] GetLanes()
    {
        return lanes;
    }

    internal void SetLanes(DocumentNode3[] value)
    {
        lanes = value;
    }

    internal XmlSettings5 GetLayout()
    {
        return layout;
    }

    internal void SetLayout(XmlSettings5 value)
    {
        layout = value;
    }

    internal XmlSectionParser[] GetZones()
    {
        return zones;
    }

    internal void SetZones(XmlSectionParser[] value)
    {
        zones = value;
    }

    internal ViewerConfig GetPalette()
    {
        return palette;
    }

    internal void SetPalette(ViewerConfig value)
    {
        palette = value;
    }

    internal ElementSettings2[] GetSprites()
    {
        return sprites;
    }

    internal void SetSprites(ElementSettings2[] value)
    {
        sprites = value;
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetAuthor()
    {
        return author;
    }

    internal void SetAuthor(string value)
    {
        author = value;
    }

    internal string GetRevision()
    {
        return revision;
    }

    internal void SetRevision(string value)
    {
        revision = value;
    }

    internal string GetNotes()
    {
        return notes;
    }

    internal void SetNotes(string value)
    {
        notes = value;
    }

    /// <summary>
    /// Returns null when neither the name nor any fallback matches; otherwise the entry stream is
    /// disposed after parsing, even when parsing throws.
    /// </summary>
    internal static Project Load(ArchiveWriter2 archive, string entryName, string[] fallbackNames)
    {
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(archive, entryName, fallbackNames);
        if (entry == null)
        {
            return null;
        }

        Project result;
        using (ResourceStream stream = entry.Open())
        {
            result = Load(stream);
        }

        return result;
    }

    internal static Project Load(System.IO.Stream stream)
    {
        var xmlDocument = new XmlDocument();
        // With no resolver, external resources referenced by the document are not fetched while it
        // loads.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(stream);
        // The enumerator is walked by hand so the finally block can dispose it, and that also
        // covers the early return from inside the loop.
        var enumerator = xmlDocument.ChildNodes.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                var xmlNode = (XmlNode)enumerator.Current;
                // Only the first top-level node whose local name matches is parsed; any later
                // match is ignored.
                if (!xmlNode.LocalName.Equals(StringDecoder2.GetString(1580460022),
                        StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var result = Load(xmlNode);
                return result;
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            disposable?.Dispose();
        }

        return null;
    }

    /// <summary>
    /// Builds an empty Project and fills it from the node's children. The node itself is not
    /// checked against the root name, so callers can pass any element.
    /// </summary>
    internal static Project Load(XmlNode node)
    {
        var project = new Project();
        Populate(node, project);
        return project;
    }

    /// <summary>
    /// Each matching child overwrites whatever an earlier child with the same name set, and
    /// children with other names are skipped without error.
    /// </summary>
    private static void Populate(XmlNode node, Project project)
    {
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952692),
                    StringComparison.OrdinalIgnoreCase))
            {
                project.SetIdentity(IdentityInfo.FromXmlNode(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580717382),
                         StringComparison.OrdinalIgnoreCase))
            {
                // The array gets one slot per child node of any kind, not only elements, and each
                // child is handed to XmlEntry.FromXmlNode in document order.
                var array = new XmlEntry[xmlNode.ChildNodes.Count];
                for (var i = 0; i < xmlNode.ChildNodes.Count; i++)
                {
                    var xmlNode2 = (xmlNode.ChildNodes[i]);
                    array[i] = XmlEntry.FromXmlNode(xmlNode2);
                }

                project.SetSegments(array);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580205862),
                         StringComparison.OrdinalIgnoreCase))
            {
                // Lanes are sized and parsed the same way as segments, one slot per child node.
                var array2 = new DocumentNode3[xmlNode.ChildNodes.Count];
                for (var j = 0; j < xmlNode.ChildNodes.Count; j++)
                {
                    array2[j] = DocumentNode3.Parse(xmlNode.ChildNodes[j]);
                }

                project.SetLanes(array2);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952583),
                         StringComparison.OrdinalIgnoreCase))
            {
                project.SetLayout(XmlSettings5.FromXml(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1581094544),
                         StringComparison.OrdinalIgnoreCase))
            {
                // Zones go through PdfHelpers.ParseElements, which receives the whole child list
                // instead of one node at a time.
                project.SetZones(PdfHelpers.ParseElements(xmlNode.ChildNodes));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952593),
                         StringComparison.OrdinalIgnoreCase))
            {
                project.SetPalette(ViewerConfig.Load(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952610),
                         StringComparison.OrdinalIgnoreCase))
            {
                var array3 = new ElementSettings2[xmlNode.ChildNodes.Count];
                for (var k = 0; k < xmlNode.ChildNodes.Count; k++)
                {
                    array3[k] = ElementSettings2.FromXmlNode(xmlNode.ChildNodes[k]);
                }

                project.SetSprites(array3);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1581101039),
                         StringComparison.OrdinalIgnoreCase))
            {
                // Text fields take InnerText, the joined text of the element and all its
                // descendants, so nested markup is flattened.
                project.SetTitle(xmlNode.InnerText);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580953071),
                         StringComparison.OrdinalIgnoreCase))
            {
                project.SetAuthor(xmlNode.InnerText);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949584),
                         StringComparison.OrdinalIgnoreCase))
            {
                project.SetRevision(xmlNode.InnerText);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1581096459),
                         StringComparison.OrdinalIgnoreCase))
            {
                project.SetNotes(xmlNode.InnerText);
            }
        }
    }

    /// <summary>
    /// The setters store references as given, so arrays passed to them stay shared with the caller.
    /// </summary>
    private IdentityInfo identity;

    private XmlEntry[] segments;

    private DocumentNode3[] lanes;

    private XmlSettings5 layout;

    private XmlSectionParser[] zones;

    private ViewerConfig palette;

    private ElementSettings2[] sprites;

    private string title;

    private string author;

    private string revision;

    private string notes;
}
