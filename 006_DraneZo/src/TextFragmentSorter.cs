/*
 * Produces a page's lines in reading order. Subclasses supply the fragments and group them into
 * lines, while the base sorts the fragments by comparing their rectangles with the given comparer
 * and joins the lines' text.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal abstract class TextFragmentSorter
{
    private readonly ReadingOrderComparer comparer;

    private Rectangle[] regionRects;

    private Rectangle regionRect;

    internal Rectangle[] GetRegionRects()
    {
        return regionRects;
    }

    internal void SetRegionRects(Rectangle[] value)
    {
        regionRects = value;
    }

    internal Rectangle GetRegionRect()
    {
        return regionRect;
    }

    internal void SetRegionRect(Rectangle value)
    {
        regionRect = value;
    }

    protected TextFragmentSorter(ReadingOrderComparer comparer)
    {
        this.comparer = comparer;
    }

    /// <summary>
    /// Sorting comes before BuildLines, so it receives the fragments already in reading order; the
    /// joined text is returned through the out parameter.
    /// </summary>
    internal List<DiffElement> ExtractLines(Page page, out string text)
    {
        List<TextFragment> list = GetFragments(page);
        list.Sort(CompareFragments);
        List<DiffElement> list2 = BuildLines(list);
        text = JoinText(list2);
        return list2;
    }

    private int CompareFragments(TextFragment first, TextFragment second)
    {
        return comparer.Compare(first.Rectangle, second.Rectangle);
    }

    /// <summary>
    /// Line texts are appended with no separator, so any spacing or line breaks must come from each
    /// line's GetText.
    /// </summary>
    private string JoinText(List<DiffElement> lines)
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (DiffElement item in lines)
        {
            stringBuilder.Append(item.GetText());
        }
        return stringBuilder.ToString();
    }

    protected abstract List<DiffElement> BuildLines(List<TextFragment> fragments);

    protected abstract List<TextFragment> GetFragments(Page page);
}
