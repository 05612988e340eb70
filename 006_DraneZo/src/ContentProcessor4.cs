/*
 * Base for content processors owned by a TextLayoutEngine. Subclasses report whether they match a
 * name or are the default, and build parse results for text with a font, cursor and page number.
 */
using System.Collections.Generic;

internal abstract class ContentProcessor4
{
    protected TextLayoutEngine owner;

    protected int currentDepth;

    public abstract bool IsDefault();

    public abstract bool IsMatch(string name);

    public abstract List<ParseResult> BuildItems(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int pageNumber);

    protected bool isEnabled = true;

    protected ContentProcessor4(TextLayoutEngine engine)
    {
        ValidationHelpers.ThrowIfNull(engine, StringDecoder2.GetString(1579506499));
        this.owner = engine;
    }

    public virtual int GetDepth()
    {
        return currentDepth;
    }

    public void SetEnabled(bool b)
    {
        isEnabled = b;
    }
}
