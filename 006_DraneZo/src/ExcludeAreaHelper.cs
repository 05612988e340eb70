/*
 * Puts the rectangles of all tables found on a page ahead of the given rectangles in one array.
 */
using DraneZo;
using DraneZo.Text;

internal sealed class ExcludeAreaHelper
{
	internal static Rectangle[] CollectTableRectangles(Rectangle[] rectangles, Page page)
	{
		TableAbsorber tableAbsorber = new TableAbsorber();
		tableAbsorber.Visit(page);
		// With no tables the input array is returned as is, null included.
		if (tableAbsorber.TableList.Count == 0)
		{
			return rectangles;
		}
		// For example, 2 tables plus 3 inputs give 5 slots, with the tables at 0-1 and the inputs
		// at 2-4.
		Rectangle[] array = new Rectangle[tableAbsorber.TableList.Count + ((rectangles == null) ? 0 : rectangles.Length)];
		int num = 0;
		foreach (AbsorbedTable table in tableAbsorber.TableList)
		{
			array[num] = table.Rectangle;
			num++;
		}
		rectangles?.CopyTo(array, num);
		return array;
	}
}
