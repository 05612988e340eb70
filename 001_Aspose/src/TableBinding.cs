/*
 * Holds a ListObject table together with a FilePathInfo, both set at construction.
 */
using Aspose.Cells.Tables;

internal sealed class TableBinding
{
internal ListObject Table;
internal FilePathInfo PathInfo;

internal TableBinding(ListObject table, FilePathInfo pathInfo)
{
Table = table;
PathInfo = pathInfo;
}
}
