/// <summary>
/// Builds a 36-byte record of type 314 from a pivot table as nine 4-byte integers written with
/// BitConverter, so they use machine byte order. Offsets 0 to 24 hold the first and last row, the
/// first and last column, the first header row, the first data row and the first data column.
/// Offsets 28 and 32 are filled only when there are page fields. They take the page row and column
/// counts, or the page field count and 1 if either count is -1. Without page fields they stay zero.
/// </summary>
internal sealed class PivotTableRecord3 : RecordBase
{
    internal PivotTableRecord3(Aspose.Cells.Pivot.PivotTable table)
    {
        recordType = 314;
        recordData = new byte[36];
        System.Array.Copy(System.BitConverter.GetBytes(table.firstRow), 0, recordData, 0, 4);
        System.Array.Copy(System.BitConverter.GetBytes(table.lastRow), 0, recordData, 4, 4);
        System.Array.Copy(System.BitConverter.GetBytes(table.firstColumn), 0, recordData, 8, 4);
        System.Array.Copy(System.BitConverter.GetBytes(table.lastColumn), 0, recordData, 12, 4);
        System.Array.Copy(System.BitConverter.GetBytes(table.firstHeaderRow), 0, recordData, 16, 4);
        System.Array.Copy(System.BitConverter.GetBytes(table.firstDataRow), 0, recordData, 20, 4);
        System.Array.Copy(System.BitConverter.GetBytes(table.firstDataColumn), 0, recordData, 24, 4);
        if (table.PageFields.Count > 0)
        {
            if (table.pageRowCount == -1 || table.pageColumnCount == -1)
            {
                System.Array.Copy(System.BitConverter.GetBytes(table.PageFields.Count), 0, recordData, 28, 4);
                System.Array.Copy(System.BitConverter.GetBytes(1), 0, recordData, 32, 4);
                return;
            }
            System.Array.Copy(System.BitConverter.GetBytes(table.pageRowCount), 0, recordData, 28, 4);
            System.Array.Copy(System.BitConverter.GetBytes(table.pageColumnCount), 0, recordData, 32, 4);
        }
    }
}
