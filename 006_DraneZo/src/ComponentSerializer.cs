/*
 * Saves and restores MultiLineLabel elements. CanHandle selects this serializer only for that
 * type. When writing, the alignment goes into the header, and the font, the lines and the text
 * size go into the footer, each under a key produced by StringDecoder2. When reading, CreateModel
 * supplies a fresh label, and ReadExtras copies in each value found under the same keys.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ComponentSerializer : ControlSerializer
{
    protected override string Name
    {
        get
        {
            return StringDecoder2.GetString(1580887263);
        }
    }

    public override bool CanHandle(Node5 node)
    {
        // Only MultiLineLabel nodes are accepted; every other node type is left to other
        // serializers.
        return node is MultiLineLabel;
    }

    protected override void WriteHeader(Element2 element, StreamHandler handler)
    {
        // A direct cast is used here, so a non-label element throws InvalidCastException instead
        // of writing anything.
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580725621), ((MultiLineLabel)element).GetAlignment());
    }

    protected override void WriteFooter(Element2 element, StreamHandler handler)
    {
        MultiLineLabel label = element as MultiLineLabel;
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580887100), label.GetFont());
        // The lines are copied into an array before writing, so the session receives a snapshot
        // rather than the label's live collection.
        string[] lines = new string[label.GetLines().Count];
        label.GetLines().CopyTo(lines);
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580887276), lines);
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580722842), label.GetTextSize());
    }

    protected override void ReadExtras(Element2 element, ScopedValueReader reader)
    {
        MultiLineLabel label = element as MultiLineLabel;
        int alignment;
        // Each key is optional. A missing entry leaves the label's current value unchanged, so a
        // bare CreateModel result keeps its defaults.
        if (reader.TryGetInt(StringDecoder2.GetString(1580725621), out alignment))
        {
            label.SetAlignment(alignment);
        }
        List<string> lines;
        if (reader.TryGetStringList(StringDecoder2.GetString(1580887276), out lines))
        {
            label.SetLines(lines);
        }
        SizeF textSize;
        if (reader.TryGetScopedSize(StringDecoder2.GetString(1580722842), out textSize))
        {
            label.SetTextSize(textSize);
        }
        TextFont font;
        if (reader.TryGetFont(StringDecoder2.GetString(1580887100), out font))
        {
            label.SetFont(font);
        }
    }

    protected override Element2 CreateModel()
    {
        return new MultiLineLabel();
    }
}
