/// <summary>
/// Both static methods pass the workbook, plus sheet index and file format for InvokeScript, to the
/// ResourceLoader2 instance with a newly opened resource stream and a fixed identifier;
/// InvokeScript casts the result to bool.
/// </summary>
internal abstract class WorkbookInvoker
{
    protected WorkbookInvoker()
    {
    }

    internal static void RunScript(Aspose.Cells.Workbook workbook)
    {
        ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "2!O;km-X4.", new object[] { workbook });
    }

    internal static bool InvokeScript(Aspose.Cells.Workbook workbook, int sheetIndex, Aspose.Cells.FileFormatType fileFormat)
    {
        return (bool)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "PNhAum-X4-", new object[] { workbook, sheetIndex, fileFormat });
    }
}
