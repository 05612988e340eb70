/*
 * A font resource writer that, when the context is enabled, feeds every included character to a
 * CharMapBuilder and saves that map ahead of the base font data. It also builds a base font name
 * with a suffix for synthetic bold or italic.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FilteredTextWriter : CharacterSet2
{
    private readonly CharMapBuilder charMapBuilder;

    internal FilteredTextWriter(GenerationContext generationContext, FontStyle style, ItemSettings settings, FontKind3 kind)
        : base(generationContext, style, settings, kind)
    {
        SetSummary(new InfoBlockWriter(generationContext, this));
        // The lowest character starts at the maximum code, and the table holds one flag for each
        // code from 0 to MaxCharCode.
        SetMinChar((char)CharacterSet2.MaxCharCode);
        SetTable(new bool[CharacterSet2.MaxCharCode + 1]);
        if (IsSubsettingEnabled())
        {
            // The builder exists only if the flag held at construction; Include and WriteFontData
            // check the same flag before they use it.
            charMapBuilder = new CharMapBuilder(settings, false, false);
        }
    }

    internal override string GetName6()
    {
        return StringDecoder2.GetString(1580294027);
    }

    public override void WriteFontData(Stream stream)
    {
        if (IsSubsettingEnabled())
        {
            charMapBuilder.Save(stream, true, false);
        }
        base.WriteFontData(stream);
    }

    private bool IsSubsettingEnabled()
    {
        return context.IsEnabled();
    }

    internal override void Include(string text)
    {
        if (IsSubsettingEnabled())
        {
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                // The returned glyph index is discarded; the call only serves to register the
                // character with the builder.
                charMapBuilder.GetGlyphIndex(character);
            }
        }
        base.Include(text);
    }

    protected override string BuildBaseFontName()
    {
        StringBuilder name = new StringBuilder();
        name.Append(GetPostScriptName());
        // Both styles are tested first so that the combined suffix takes priority over either
        // single one.
        if (NeedsSyntheticBold() && NeedsSyntheticItalic())
        {
            name.Append(StringDecoder2.GetString(1580294043));
        }
        else if (NeedsSyntheticBold())
        {
            name.Append(StringDecoder2.GetString(1580294053));
        }
        else if (NeedsSyntheticItalic())
        {
            name.Append(StringDecoder2.GetString(1580294073));
        }
        // Every occurrence of the decoded substring is removed from the finished name.
        return name.Replace(StringDecoder2.GetString(1580706615), string.Empty).ToString();
    }
}
