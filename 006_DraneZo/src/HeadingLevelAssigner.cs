/*
 * A base for formatters that turn numeric values into integer levels. AssignLevels collects the
 * distinct doubles in the order of the injected comparer and builds HeadingLevels from them. It
 * then writes each item's mapped int back. An empty collection is left untouched, and TryFormat is
 * left to subclasses.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal abstract class HeadingLevelAssigner : ITextFormatter2
{
	private readonly IComparer<double> comparer;

	protected HeadingLevelAssigner(IComparer<double> comparer)
	{
		this.comparer = comparer;
	}

	public abstract bool TryFormat(MarkupParagraph p0, out int p1, out double p2, out FontStyles p3);

	public void AssignLevels(IReadOnlyCollection<INumericValue3> A_0)
	{
		if (A_0.Count != 0)
		{
			SortedSet<double> sortedSet = new SortedSet<double>(comparer);
			foreach (INumericValue3 item in A_0)
			{
				sortedSet.Add(item.GetDoubleValue());
			}
			HeadingLevels headingLevels = new HeadingLevels();
			headingLevels.AddLevels(sortedSet);
			foreach (INumericValue3 item2 in A_0)
			{
				item2.SetIntValue(headingLevels.hgtw(item2.GetDoubleValue()));
			}
		}
	}
}
