/*
 * Collection of Row2 items with removal by reference and lookup by id.
 */
using System.Collections.Generic;
using Aspose.Diagram;
internal sealed class RowList : Collection<Row2>
{
    public RowList()
    {
    }

    public void RemoveRow(Row2 row)
    {
        InnerList.Remove(row);
    }

    public Row2 FindRowById(int id)
    {
        // Returns the first row whose GetId matches, or null when none does.
        Row2 result = null;
        foreach ( Row2 current in InnerList)
        {
            if (current.GetId() == id)
            {
                result = current;
                break;
            }
        }

        return result;
    }
}
