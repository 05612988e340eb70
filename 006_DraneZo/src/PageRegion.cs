/*
 * Abstract base that pairs a list of text segments with a bounding rectangle. Subclasses supply a
 * key and a content parser, and they can replace either field.
 */
using System.Collections.Generic;

internal abstract class PageRegion
{
    private List<TextSegment3> items;
    private DraneZo.Rectangle bounds;

    public abstract string GetKey();

    public abstract TextSegment3[] ParseContent(ref int position, string text, bool flag, out TextEditState state, out int count, out QueryState[] queries);

    public PageRegion(List<TextSegment3> items, DraneZo.Rectangle bounds)
    {
        // Stores the caller's list reference, so later changes to that list show through Items.
        this.items = items;
        this.bounds = bounds;
    }

    protected internal List<TextSegment3> Items
    {
        get { return items; }
        set { items = value; }
    }

    protected internal DraneZo.Rectangle Bounds
    {
        get { return bounds; }
        set { bounds = value; }
    }
}
