/*
 * Turns a string into an ElementCollection. Each character becomes a zmv taken from the font's
 * context and tagged with its character index, and the list is handed over with the cursor,
 * sample, options and this loader.
 */
using System.Collections.Generic;

internal sealed class GenericElement : IResourceLoader
{
    private ItemCursor font;
    private ElementKind6 options;
    private string sample;

    public GenericElement(ItemCursor font, string sample, ElementKind6 options)
    {
        this.font = font;
        this.sample = sample;
        this.options = options;
    }

    public ElementCollection LoadResource(string text, ScanCursor cursor)
    {
        List<zmv> list = new List<zmv>();
        for (int i = 0; i < text.Length; i++)
        {
            zmv item = new zmv(font.GetContext().__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34(text[i]));
            item.goli = i;
            list.Add(item);
        }

        return new ElementCollection(list, cursor, sample, options, this);
    }

    public bool TryLoad(int code, string name, OpenTypeTableKind kind)
    {
        // TryLoad accepts every code, name and kind without inspecting them.
        return true;
    }
}
