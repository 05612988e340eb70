/*
 * Non-generic comparer ordering OrderedItem objects by ascending GetOrder value; comparing rather
 * than subtracting avoids overflow for extreme orders, and any other argument type fails the cast.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

internal sealed class NodeOrderComparer : IComparer
{
	public int Compare(object x, object y)
	{
		int num = ((OrderedItem)x).GetOrder();
		int num2 = ((OrderedItem)y).GetOrder();
		if (num > num2)
		{
			return 1;
		}
		if (num < num2)
		{
			return -1;
		}
		return 0;
	}
}
