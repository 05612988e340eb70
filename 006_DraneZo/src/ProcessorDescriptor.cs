/*
 * Writes a font resource section through the PDF writer and classifies fonts by family name.
 * ResetState derives a family index and a style index from the source font's glyph metrics. A
 * known family takes its base name from the FontNames table; otherwise the name comes from the
 * font program's PostScript name, and the subtype entry differs between the two cases. The section
 * closes after a final entry obtained from the callback registry.
 */
using System;

internal sealed class ProcessorDescriptor : TextLayoutBase
{
    private PdfDocumentWriter writer;

    private string resourceName;

    private CallbackRegistry registry;

    public ProcessorDescriptor(PdfDocumentWriter writer, string resourceName, CallbackRegistry registry)
    {
        this.writer = writer;
        this.resourceName = resourceName;
        this.registry = registry;
    }

    /// <summary>
    /// Rows are indexed by ClassifyPlatform's result 0 to 4. The first three rows hold four
    /// variants indexed as GetStyleIndex returns them (0 plain, 1 italic, 2 bold, 3 bold italic);
    /// the last two rows hold one entry each.
    /// </summary>
    private static readonly string[][] FontNames = new string[5][]
    {
        new string[4] { StringDecoder2.GetString(1580498014), StringDecoder2.GetString(1580228825), StringDecoder2.GetString(1580665327), StringDecoder2.GetString(1580665244) },
        new string[4] { StringDecoder2.GetString(1580463081), StringDecoder2.GetString(1580228842), StringDecoder2.GetString(1580665203), StringDecoder2.GetString(1580665148) },
        new string[4] { StringDecoder2.GetString(1580666589), StringDecoder2.GetString(1580666542), StringDecoder2.GetString(1580666615), StringDecoder2.GetString(1580665181) },
        new string[1] { StringDecoder2.GetString(1580719029) },
        new string[1] { StringDecoder2.GetString(1580665056) }
    };

    protected internal override void ResetState()
    {
        int style = GetStyleIndex(GetSource());
        int family = GetFamilyIndex(GetSource());
        SectionWriter5 section = writer.CreateSection(resourceName);
        section.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580727635)));
        // -1 means no known family matched, so the font is described by its own program rather
        // than by a table name.
        if (family == -1)
        {
            section.Write(StringDecoder2.GetString(1580230355), writer.CreateName(StringDecoder2.GetString(1580665631)));
        }
        else
        {
            section.Write(StringDecoder2.GetString(1580230355), writer.CreateName(StringDecoder2.GetString(1580665695)));
        }
        section.Write(StringDecoder2.GetString(1580722739), writer.CreateName(resourceName));
        if (family == -1)
        {
            section.Write(StringDecoder2.GetString(1580230312), writer.CreateName(GetSource().GetGlyphMetrics().GetFontProgram().GetPostScriptName()));
        }
        else
        {
            section.Write(StringDecoder2.GetString(1580230312), writer.CreateName(FontNames[family][style]));
        }
        // The formatter is registered with the name-table serializer as its callback, and whatever
        // Register returns becomes this entry's value.
        section.Write(StringDecoder2.GetString(1580571784), registry.Register(GetFormatter(), (CallbackRegistry.IRegistrationCallback)NameTableSerializer.GetInstance()));
        writer.Close3(section);
    }

    protected internal override void LoadFormat(IStringFormatter2 formatter)
    {
    }

    /// <summary>
    /// True when the lower-cased family name contains any fragment ClassifyPlatform tests, except
    /// the second alternative for index 4.
    /// </summary>
    public static bool IsMobilePlatform(FontBase3 font)
    {
        string name = font.GetGlyphMetrics().GetFamilyName().ToLower();
        bool result = name.IndexOf(StringDecoder2.GetString(1580665639), StringComparison.Ordinal) >= 0
            || (name.IndexOf(StringDecoder2.GetString(1580665729), StringComparison.Ordinal) >= 0
                || name.IndexOf(StringDecoder2.GetString(1580665812), StringComparison.Ordinal) >= 0
                || name.IndexOf(StringDecoder2.GetString(1580665779), StringComparison.Ordinal) >= 0)
            || name.IndexOf(StringDecoder2.GetString(1580211753), StringComparison.OrdinalIgnoreCase) >= 0;
        return result;
    }

    private static int GetFamilyIndex(FontWrapper font)
    {
        string name = font.GetGlyphMetrics().GetFamilyName().ToLower();
        return ClassifyPlatform(name);
    }

    /// <summary>
    /// Tests run in order and the first match wins, so a name containing two fragments gets the
    /// earlier index; -1 means nothing matched. The comparison is ordinal, so callers pass an
    /// already lower-cased name.
    /// </summary>
    public static int ClassifyPlatform(string name)
    {
        int result;
        if (name.IndexOf(StringDecoder2.GetString(1580665639), StringComparison.Ordinal) >= 0)
        {
            result = 1;
        }
        else if (name.IndexOf(StringDecoder2.GetString(1580665729), StringComparison.Ordinal) >= 0)
        {
            result = 2;
        }
        else if (name.IndexOf(StringDecoder2.GetString(1580665812), StringComparison.Ordinal) >= 0)
        {
            result = 0;
        }
        else if (name.IndexOf(StringDecoder2.GetString(1580665779), StringComparison.Ordinal) >= 0)
        {
            result = 3;
        }
        else if (name.IndexOf(StringDecoder2.GetString(1580211753), StringComparison.Ordinal) >= 0
            || name.IndexOf(StringDecoder2.GetString(1580211774), StringComparison.Ordinal) >= 0)
        {
            result = 4;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    private static int GetStyleIndex(FontWrapper font)
    {
        int family = GetFamilyIndex(font);
        int result;
        // Single-entry families ignore weight and slant. A bold italic font in family 1 gives 3,
        // bold alone 2, italic alone 1; the same font in family 3 gives 0.
        if (family >= 0 && FontNames[family].Length == 1)
        {
            result = 0;
        }
        else if (family < 0)
        {
            result = -1;
        }
        else if (font.GetGlyphMetrics().IsItalic())
        {
            result = font.GetGlyphMetrics().IsBold() ? 3 : 1;
        }
        else
        {
            result = font.GetGlyphMetrics().IsBold() ? 2 : 0;
        }
        return result;
    }
}
