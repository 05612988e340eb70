/*
 * Builds relationship lists for package parts and writes them as XML. Each Add method collects
 * LinkTarget entries into an ArrayList and passes the list to WriteEntries. WriteEntries emits one
 * root element with a single attribute, and one child per entry through WriteEntry. Most entry ids
 * are a common prefix plus a running counter. Which entries appear depends on the diagram's state,
 * so later ids shift when earlier optional entries are absent.
 */
using System.Collections;
using Aspose.Diagram;

sealed class ReportBuilder
{
    public ReportBuilder()
    {
    }

    internal static void AddDocumentPropsEntries(Diagram diagram, XmlStreamWriter al)
    {
        ArrayList parts = new ArrayList();
        int num = 1;
        // num is post-incremented for each added entry, so ids run 1, 2, 3 in insertion order. For
        // example, with no preview picture and no RibbonX, the four remaining entries get ids 1 to
        // 4.
        LinkTarget part = null;

        part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231367206), StringTable.GetString2(-231453021), null);
        parts.Add(part);

        if (diagram.DocumentProps.PreviewPicture != null)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389111), StringTable.GetString2(-231452937), null);
            parts.Add(part);
        }

        // RibbonX counts only when it is non-null and non-empty.
        if (diagram.RibbonX != null && diagram.RibbonX.Length > 0)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389161), StringTable.GetString2(-231389019), null);
            parts.Add(part);
        }

        part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389056), StringTable.GetString2(-231453600), null);
        parts.Add(part);

        part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389347), StringTable.GetString2(-231453045), null);
        parts.Add(part);

        part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389215), StringTable.GetString2(-231452972), null);
        parts.Add(part);
        WriteEntries(al, parts);
    }

    internal static void AddDocumentContentEntries(Diagram diagram, XmlStreamWriter al)
    {
        int num;
        LinkTarget part;

        ArrayList parts = new ArrayList();
        num = 1;
        part = null;

        // Only the second and third entries are unconditional. Their ids are 1 and 2 when there
        // are no masters, and 2 and 3 when there are.
        if (diagram.Masters.Count > 0)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389305), StringTable.GetString2(-231389629), null);
            parts.Add(part);
        }

        part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389659), StringTable.GetString2(-231389465), null);
        parts.Add(part);

        part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389491), StringTable.GetString2(-231389559), null);
        parts.Add(part);

        if (diagram.windowsPart != null)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231436453), StringTable.GetString2(-231389541), null);
            parts.Add(part);
        }

        if (diagram.SolutionXMLs.Count > 0)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389856), StringTable.GetString2(-231389890), null);
            parts.Add(part);
        }

        if (diagram.Pages.HasPages())
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389924), StringTable.GetString2(-231389735), null);
            parts.Add(part);
        }

        // Two counters run here. num continues the id sequence, while count numbers only themes
        // with a non-null exportName, so such a theme uses neither number. For example, themes
        // [named, unnamed, named] get path numbers 1 and 2.
        if (diagram.GetThemeModels().Count > 0)
        {
            int count = 1;
            foreach (ThemeModel theme in diagram.GetThemeModels())
            {
                if (theme.exportName != null)
                {
                    part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389788),
                        StringTable.GetString2(-231390092) + count++ + StringTable.GetString2(-231451811), null);
                    parts.Add(part);
                }
            }
        }

        // Added only when connectsState exists and IsDirty is true.
        if (diagram.connectsState != null && diagram.connectsState.IsDirty)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231390138), StringTable.GetString2(-231390179), null);
            parts.Add(part);
        }

        if (diagram.DataConnections.Count > 0)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231389974), StringTable.GetString2(-231390046), null);
            parts.Add(part);
        }

        if (diagram.DataRecordSets.Count > 0)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + num++, StringTable.GetString2(-231390075), StringTable.GetString2(-231390372), null);
            parts.Add(part);
        }

        WriteEntries(al, parts);
    }

    internal static void AddMasterEntries(MasterCollection masters, XmlStreamWriter al)
    {
        int count = 1;
        ArrayList parts = new ArrayList();
        LinkTarget part = null;

        // Ids come from each master's own relationship id. The path number is a separate counter,
        // starting at 1 in enumeration order.
        foreach (Master master in masters)
        {
            part = new LinkTarget(master.GetRelationshipId(), StringTable.GetString2(-231451462),
                StringTable.GetString2(-231390426) + count + StringTable.GetString2(-231451811), null);
            count++;
            parts.Add(part);
        }

        WriteEntries(al, parts);
    }

    internal static void AddPageEntries(Page page, XmlStreamWriter al)
    {
        ArrayList parts = new ArrayList();
        WriteEntries(al, parts);
    }

    internal static void AddDataRecordSetEntries(DataRecordSetCollection drs, XmlStreamWriter al)
    {
        ArrayList parts = new ArrayList();
        int linkCount = 1;
        LinkTarget part = null;

        // The id and the path share one counter, so the n-th record set gets the prefix plus n as
        // its id and n in its path.
        foreach (DataRecordSet drsObject in drs)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + linkCount, StringTable.GetString2(-231390405),
                StringTable.GetString2(-231390223) + linkCount + StringTable.GetString2(-231451811), null);
            linkCount++;
            parts.Add(part);
        }

        WriteEntries(al, parts);
    }

    internal static void AddSolutionXmlEntries(SolutionXMLCollection su, XmlStreamWriter al)
    {
        ArrayList parts = new ArrayList();
        int linkCount = 1;
        LinkTarget part = null;

        // Same scheme as the record sets: one counter for both the id and the path number.
        foreach (SolutionXML sum in su)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + linkCount, StringTable.GetString2(-231390271),
                StringTable.GetString2(-231390306) + linkCount + StringTable.GetString2(-231451811), null);
            linkCount++;
            parts.Add(part);
        }

        WriteEntries(al, parts);
    }

    internal static void AddPageListEntries(PageCollection pages, XmlStreamWriter al)
    {
        ArrayList parts = new ArrayList();
        int count = 1;
        LinkTarget part = null;

        // Same scheme again: the n-th page gets the prefix plus n as its id and n in its path.
        foreach (Page page in pages)
        {
            part = new LinkTarget(StringTable.GetString2(-231451488) + count, StringTable.GetString2(-231390611),
                StringTable.GetString2(-231346829) + count + StringTable.GetString2(-231451811), null);
            count++;
            parts.Add(part);
        }

        WriteEntries(al, parts);
    }

    internal static void WriteEntries(XmlStreamWriter al, ArrayList r)
    {
        // Writes the literal true first. It then opens the root element and writes one qualified
        // attribute with no prefix or namespace argument.
        al.WriteBoolLiteral(true);
        al.StartElement(StringTable.GetString2(-231441502));
        al.WriteQualifiedAttribute(null, StringTable.GetString2(-231420461), null, StringTable.GetString2(-231352533));

        for (int i = 0; i < r.Count; i++)
        {
            // Items that are not LinkTarget are skipped without error.
            if (r[i] is LinkTarget)
            {
                LinkTarget part = (LinkTarget)r[i];
                WriteEntry(al, part);
            }
        }

        // Closes the root, writes a line break only when indenting, and flushes the writer, so all
        // output has been passed on when this returns.
        al.EndEmptyOrFullElement();
        al.WriteLineIfIndented();
        al.Flush();
    }

    internal static void WriteEntry(XmlStreamWriter al, LinkTarget part)
    {
        al.StartElement(StringTable.GetString2(-231352317));
        // Alias, label and path go through WriteNonEmptyAttribute; the path is first converted
        // with ToPlainString. Kind is written only when it is neither null nor empty.
        al.WriteNonEmptyAttribute(StringTable.GetString2(-231352082), part.Alias);
        al.WriteNonEmptyAttribute(StringTable.GetString2(-231412324), part.Label);
        al.WriteNonEmptyAttribute(StringTable.GetString2(-231450996), DiagramHelpers.ToPlainString(part.Path));
        if (part.Kind != null && part.Kind.Length != 0)
        {
            al.WriteNonEmptyAttribute(StringTable.GetString2(-231352089), part.Kind);
        }
        al.EndEmptyOrFullElement();
    }
}
