/*
 * Base class for heading detection: subclasses decide for each paragraph whether it is a heading,
 * and Analyze ranks item scales. Analyze gathers each item's scale into a set ordered by the
 * supplied comparer, builds heading levels from the distinct values, and then sets each item's
 * precision to the level lookup for its own scale.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal abstract class HeadingAssigner : IMarkupAnalyzer
{
    private readonly IComparer<double> comparer;

    protected HeadingAssigner(IComparer<double> comparer) => this.comparer = comparer;

    public abstract bool TryGetHeadingInfo(
      MarkupParagraph paragraph,
      out int level,
      out double fontSize,
      out FontStyles fontStyle);

    public void Analyze(IReadOnlyCollection<IMetricsSource> items)
    {
        // An empty collection returns before any levels are built.
        if (items.Count == 0)
        return;
        IMetricsSource current;
        // Scales that the comparer treats as equal collapse into one entry, so those items get the
        // same lookup result.
        SortedSet<double> scales = new SortedSet<double>(comparer);
        foreach (IMetricsSource item in items)
        {
            current = item;
            scales.Add(current.GetScale());
        }
        HeadingLevels levels = new HeadingLevels();
        levels.AddLevels(scales);
        foreach (IMetricsSource item in items)
        item.SetPrecision(levels.haxh(item.GetScale()));
    }
}
