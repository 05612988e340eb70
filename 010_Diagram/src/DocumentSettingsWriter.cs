/*
 * Writes a DocumentSettings object as one XML element through XmlStreamWriter. The constructor
 * only stores the settings and the writer, and all output happens in WriteSettings. WriteSettings
 * opens the element and writes the default page and style references, then the glue and snap
 * settings as integer attributes and an optional snap angles child. It then writes the protection
 * flags and the custom menu and toolbar entries, and closes the element.
 */
using Aspose.Diagram;

internal sealed class DocumentSettingsWriter
{
    private DocumentSettings settings;
    private XmlStreamWriter writer;
    internal DocumentSettingsWriter(DocumentSettings settings, XmlStreamWriter writer)
    {
        this.settings = settings;
        this.writer = writer;
    }
    internal void WriteSettings()
    {
        writer.StartElement(StringTable.GetString2(-231436958));
        // The default references are written first, directly after the element is opened and
        // before any other attribute.
        WriteDefaults();
        // The glue, snap and extension settings are cast to int, so their numeric enum values are
        // written.
        writer.WriteAttribute2(StringTable.GetString2(-231424074), (int)settings.GlueSettings);
        writer.WriteAttribute2(StringTable.GetString2(-231424127), (int)settings.SnapSettings);
        writer.WriteAttribute2(StringTable.GetString2(-231424404), (int)settings.SnapExtensions);
        WriteSnapAngles();
        writer.WriteAttribute2(StringTable.GetString2(-231424439), settings.DynamicGridEnabled);
        writer.WriteAttribute2(StringTable.GetString2(-231424430), settings.ProtectStyles);
        writer.WriteAttribute2(StringTable.GetString2(-231424450), settings.ProtectShapes);
        writer.WriteAttribute2(StringTable.GetString2(-231424502), settings.ProtectMasters);
        writer.WriteAttribute2(StringTable.GetString2(-231424489), settings.ProtectBkgnds);
        writer.WriteElement(StringTable.GetString2(-231424285), settings.CustomMenusFile);
        writer.WriteElement(StringTable.GetString2(-231424311), settings.CustomToolbarsFile);
        writer.WriteAttribute(StringTable.GetString2(-231424302), settings.AttachedToolbars);
        // Closes the element opened at the start of WriteSettings, whether or not anything was
        // written into it.
        writer.EndEmptyOrFullElement();
    }
    public void WriteSnapAngles()
    {
        // Default snap angles write nothing. Otherwise a child element is opened and receives one
        // attribute write per angle, in enumeration order.
        if (!settings.SnapAngles.IsDefault)
        {
            writer.StartElement(StringTable.GetString2(-231424656));
            foreach (double angle in settings.SnapAngles)
            {
                writer.WriteAttribute2(StringTable.GetString2(-231424391), angle);
            }
            writer.EndEmptyOrFullElement();
        }
    }
    private void WriteDefaults()
    {
        writer.WriteAttribute(StringTable.GetString2(-231424950), settings.TopPage);
        writer.WriteAttribute(StringTable.GetString2(-231424936), settings.DefaultTextStyle);
        writer.WriteAttribute(StringTable.GetString2(-231424985), settings.DefaultLineStyle);
        writer.WriteAttribute(StringTable.GetString2(-231425010), settings.DefaultFillStyle);
        writer.WriteAttribute(StringTable.GetString2(-231425003), settings.DefaultGuideStyle);
    }
}
