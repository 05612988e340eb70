/// <summary>
/// Consumes the run entry at index. When gdiContext's first part accepts it and Flags is nonzero,
/// it hands the entry to ElementMatcher and advances index.
/// </summary>
internal sealed class ItemAdder : ItemBase
{
    private readonly ShapeRecord gdiContext;

    internal ItemAdder(ShapeRecord gdiContext, MatchComparer graphics)
    {
        this.gdiContext = gdiContext;
    }

    public bool TryAddItem(GlyphRun3 run, ref int index)
    {
        if (!gdiContext.FirstPart().fwsu(run.ebzw(index).geva()))
            return false;

        if (gdiContext.Flags() == 0)
            return false;

        ElementMatcher.gwji(gdiContext.SecondPart(), run.ebzw(index).gevc(), run);

        ++index;

        return true;
    }

}
