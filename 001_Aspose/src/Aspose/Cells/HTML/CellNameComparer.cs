/*
 * Orders cell-name strings such as "B3" by the first index CellsHelper.CellNameToIndex gives, then
 * by the second; arguments that are not strings throw.
 */
using Aspose.Cells.Internal.Porting;
using System;

namespace Aspose.Cells.HTML
{
	internal class CellNameComparer : System.Collections.IComparer
	{
		public int Compare(object x, object y)
		{
			string text = (string)x;
			string text2 = (string)y;
			int num;
			int num2;
			CellsHelper.CellNameToIndex(text, out num, out num2);
			int num3;
			int num4;
			CellsHelper.CellNameToIndex(text2, out num3, out num4);
			if (num != num3)
			{
				return num.CompareTo(num3);
			}
			return num2.CompareTo(num4);
		}
	}
}
