/*
 * Writes settings, resource and link sections into the context's data stream. Each section is
 * bracketed by RecordScope.Begin and End, and whatever is written to GetContextData in between
 * belongs to the kind passed to End. BuildSettingsXml assembles the XML payload from document
 * settings, viewer options, resources and per-page actions, using WriteEntries and WriteOption for
 * repeated shapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class ReportExporter : ContextHolder4
{
    public void Export()
    {
        // The id is read once and is written both at the start of the settings section and again
        // in the link section.
        short id = base.GetContext().GetId();
        RecordScope scope = new RecordScope(base.GetContext());
        scope.Begin();
        base.GetContextData().WriteShort(id);
        base.GetContextData().WriteInt(0);
        // The XML is built completely in memory, so its bytes land inside the open settings scope.
        base.GetContextData().WriteBytes(this.BuildSettingsXml());
        scope.End(SectionKind.Settings);
        this.WriteResources(id);
    }

    private byte[] BuildSettingsXml()
    {
        byte[] result;
        using (MemoryStream stream = new MemoryStream())
        {
            // UTF8Encoding(false) omits the byte order mark, so the output begins with the
            // declaration itself.
            IContentWriter writer = new IContentWriter(stream, new UTF8Encoding(false), false);
            writer.WriteDeclaration(StringTable5.Lookup(-844726724));
            writer.StartElement(StringTable5.Lookup(-844391030));
            writer.StartElement(StringTable5.Lookup(-844424806));
            writer.WriteAttribute(StringTable5.Lookup(-844749392), StringTable5.Lookup(-844391012));
            writer.WriteAttribute(StringTable5.Lookup(-844748956), base.GetContext().GetVersionInfo().GetVersion().ToString() + StringTable5.Lookup(-844391008));
            WriteEntries(writer, StringTable5.Lookup(-844390986), base.GetContext().GetSettings().GetHeaderEntries());
            WriteEntries(writer, StringTable5.Lookup(-844390984), base.GetContext().GetSettings().GetFooterEntries());
            WriteEntries(writer, StringTable5.Lookup(-844390839), base.GetContext().GetSettings().GetTitleEntries());
            WriteEntries(writer, StringTable5.Lookup(-844390824), base.GetContext().GetSettings().GetSubjectEntries());
            WriteEntries(writer, StringTable5.Lookup(-844390795), base.GetContext().GetSettings().GetKeywordEntries());
            // These two calls close the elements opened above. Viewer options, resources and pages
            // are written after them.
            writer.EndElement();
            writer.EndElement();
            this.WriteViewerOptions(writer);
            base.GetContext().GetResources().WriteTo(writer);
            for (int i = 0; i < base.GetContext().GetPages().Count; i++)
            {
                PageEntry page = base.GetContext().GetPages()[i];
                writer.StartElement(StringTable5.Lookup(-844729412));
                writer.WriteAttribute(StringTable5.Lookup(-844738425), page.GetIndex().ToString());
                writer.WriteAttribute(StringTable5.Lookup(-844736841), page.GetKind().ToString());
                foreach (KeyValuePair<short, ActionReader> keyValuePair in page.GetActions())
                {
                    ActionReader action = keyValuePair.Value;
                    // For a reference action, the key is the text with every leading and trailing
                    // '#' removed, so "#intro" becomes "intro". Other actions get an empty key
                    // that is never looked up.
                    string linkKey = action.IsReference() ? action.GetText().Trim(new char[]
                    {
                        '#'
                    }) : string.Empty;
                    // A reference with no entry in the link table is dropped, while non-reference
                    // actions are always written. Each element holds the action key and the
                    // reference flag as "True" or "False". Its CDATA holds either the resolved
                    // link's text or the raw action text.
                    if (!action.IsReference() || base.GetContext().GetLinks()[linkKey] != null)
                    {
                        writer.StartElement(StringTable5.Lookup(-844724920));
                        writer.WriteAttribute(StringTable5.Lookup(-844728622), keyValuePair.Key.ToString());
                        writer.WriteAttribute(StringTable5.Lookup(-844390905), action.IsReference().ToString());
                        writer.GetXmlWriter().WriteCData(action.IsReference() ? base.GetContext().GetLinks()[linkKey].ToString() : action.GetText());
                        writer.EndElement();
                    }
                }
                writer.EndElement();
            }
            writer.EndDocument();
            result = StreamCopier.ToArray(stream);
        }
        return result;
    }

    private void WriteViewerOptions(IContentWriter writer)
    {
        // Every option is turned into text with ToString, so enums and booleans appear by name.
        // The thumbnail is the only option written with the text flag false, as Base64. Both the
        // thumbnail and the script are omitted when absent or empty.
        writer.StartElement(StringTable5.Lookup(-844356563));
        WriteOption(writer, StringTable5.Lookup(-844390903), base.GetContext().GetSettings().GetShowToolbar().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390876), base.GetContext().GetSettings().GetShowMenu().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390850), base.GetContext().GetSettings().GetFitWindow().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390707), base.GetContext().GetSettings().GetPageLayout().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390693), base.GetContext().GetSettings().GetPageMode().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390666), base.GetContext().GetSettings().GetZoom().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390781), base.GetContext().GetSettings().GetDirection().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390757), base.GetContext().GetSettings().GetPrintScaling().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390729), base.GetContext().GetSettings().GetDuplex().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390577), base.GetContext().GetSettings().GetNonFullScreenMode().ToString(), true);
        WriteOption(writer, StringTable5.Lookup(-844390564), base.GetContext().GetSettings().GetOpenAction().ToString(), true);
        if (base.GetContext().GetSettings().GetThumbnail() != null)
        {
            WriteOption(writer, StringTable5.Lookup(-844390551), Convert.ToBase64String(base.GetContext().GetSettings().GetThumbnail()), false);
        }
        if (StreamCopier.IsNotEmpty(base.GetContext().GetSettings().GetScript()))
        {
            WriteOption(writer, StringTable5.Lookup(-844390535), base.GetContext().GetSettings().GetScript(), true);
        }
        writer.EndElement();
    }

    private static void WriteOption(IContentWriter writer, string name, string value, bool isText)
    {
        // Each option becomes one element carrying its name, the isText flag as "True" or "False",
        // and the value as CDATA.
        writer.StartElement(StringTable5.Lookup(-844942735));
        writer.WriteAttribute(StringTable5.Lookup(-844749392), name);
        writer.WriteAttribute(StringTable5.Lookup(-844390646), isText.ToString());
        writer.GetXmlWriter().WriteCData(value);
        writer.EndElement();
    }

    private static void WriteEntries(IContentWriter writer, string name, Dictionary<string, string> entries)
    {
        // The group element is written even when no entry qualifies. Entries whose value fails
        // StreamCopier.IsNotEmpty are skipped, so a group can end up empty.
        writer.StartElement(StringTable5.Lookup(-844390618));
        writer.WriteAttribute(StringTable5.Lookup(-844749392), name);
        foreach (KeyValuePair<string, string> keyValuePair in entries)
        {
            string key = keyValuePair.Key;
            string text = keyValuePair.Value;
            if (StreamCopier.IsNotEmpty(text))
            {
                writer.StartElement(StringTable5.Lookup(-844710405));
                writer.WriteAttribute(StringTable5.Lookup(-844728622), key);
                writer.WriteAttribute(StringTable5.Lookup(-844390615), text);
                writer.EndElement();
            }
        }
        writer.EndElement();
    }

    private void WriteResources(short id)
    {
        // One scope object serves two sections in turn, and each End must follow its own Begin.
        // The resource section holds a count of 1, a name and the resource bytes. The link section
        // holds 1, the context id and the same looked-up name.
        RecordScope scope = new RecordScope(base.GetContext());
        scope.Begin();
        base.GetContextData().WriteInt(1);
        base.GetContextData().WriteString(StringTable5.Lookup(-844390593));
        base.GetContextData().WriteBytes(ResourceData.GetBytes());
        scope.End(SectionKind.Resource);
        scope.Begin();
        base.GetContextData().WriteShort(1);
        base.GetContextData().WriteShort(id);
        base.GetContextData().WriteString(StringTable5.Lookup(-844390593));
        scope.End(SectionKind.Link);
    }
}
