using DraneZo.Text;
using DraneZo;
using System.Collections.Generic;

/// <summary>
/// Base for heading detectors. Subclasses resolve paragraph styles, and this class gives each
/// setting a level index from its ranked values.
/// </summary>
internal abstract class ParagraphStyleBase : IHeadingDetector
{
    private readonly IComparer<double> comparer;

    /// <summary>
    /// Determines header level
    /// </summary>
    public abstract bool TryResolveStyle(MarkupParagraph paragraph, out int level, out double fontSize, out FontStyles fontStyle);

    protected ParagraphStyleBase(IComparer<double> comparer) => this.comparer = comparer;

    /// <summary>
    /// Each distinct GetRotation value, with the comparer deciding what counts as the same, goes
    /// into a sorted set. The set is handed to HeadingLevels, and every setting then gets the index
    /// that HeadingLevels gives its value. Settings with equal values get the same index.
    /// </summary>
    public void AssignLevels(IReadOnlyCollection<IScaleSettings> items)
    {
        // Nothing is sorted or changed for an empty collection.
        if (items.Count == 0)
            return;

        SortedSet<double> fontSizeOrderdLevel = new(comparer);

        foreach (IScaleSettings setting in items)
            fontSizeOrderdLevel.Add(setting.GetRotation());

        var levels = new HeadingLevels();
        levels.AddLevels(fontSizeOrderdLevel);

        foreach (IScaleSettings setting in items)
            setting.SetIndex(levels.GetLevelIndex(setting.GetRotation()));
    }
}
