/*
 * Table layout state holding a current index and two integer lists, Starts and Ends, built with
 * the TableLayout node kind.
 */
using System.Collections.Generic;

internal sealed class TableLayoutState2 : PriorityNode
{
	internal int CurrentIndex;

	internal List<int> Starts = new List<int>();

	internal List<int> Ends = new List<int>();

	internal TableLayoutState2()
		: base(NodeKind13.TableLayout)
	{
	}

	internal AnnotationBlock CloneHeader()
	{
		// Only alka is carried over; start, length and version are zero, and both runs are new
		// TypedRuns built from 0 and a default BorderSpec.
		AnnotationBlock block = new AnnotationBlock();

		block.alka = alka;
		block.Start = 0;
		block.Length = 0;
		block.Context = new TypedRun(0, default(BorderSpec));
		block.Resources = new TypedRun(0, default(BorderSpec));
		block.Version = 0;

		return block;
	}
}
