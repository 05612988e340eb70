/*
 * Reorders a diff list in place by applying the order sorter and then the merger. It repeats
 * through recursion until the merger reports no change.
 */
using System;
using System.Collections.Generic;
using DraneZo.Comparison;

namespace DraneZo.Implicit
{
	internal sealed class DiffOperationSorter : IDiffReporter
	{
		private readonly DiffMerger merger = new DiffMerger();

		private readonly luw orderSorter;

		public DiffOperationSorter(EditOperationsOrder editOperationsOrder)
		{
			orderSorter = new luw(editOperationsOrder);
		}

		public void Sort(List<DiffOperation> diff)
		{
			orderSorter.__n9264e08d8a412c4e2081a0ab(diff);
			merger.Sort(diff);
			if (merger.HasChanged())
			{
				Sort(diff);
			}
		}
	}
}
