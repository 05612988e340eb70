/*
 * Puts the rectangles of tables found on a page in front of a given rectangle array.
 */
using DraneZo;
using DraneZo.Text;

internal sealed class TableRectangleCollector
{
    internal static Rectangle[] CollectTableRectangles(Rectangle[] rectangles, Page page)
    {
        TableAbsorber absorber = new TableAbsorber();
        absorber.Visit(page);
        // With no tables the input array is returned unchanged, even when it is null.
        if (absorber.TableList.Count == 0)
        {
            return rectangles;
        }
        // The size is the table count plus the input length: for example, 2 tables and 3
        // rectangles give 5, with the tables at indexes 0 and 1 and the input at 2 to 4.
        Rectangle[] result = new Rectangle[absorber.TableList.Count + ((rectangles == null) ? 0 : rectangles.Length)];
        int num = 0;
        foreach (AbsorbedTable table in absorber.TableList)
        {
            result[num] = table.Rectangle;
            num++;
        }
        if (rectangles != null)
        {
            rectangles.CopyTo(result, num);
        }
        return result;
    }
}
