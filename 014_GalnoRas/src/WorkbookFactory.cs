/*
 * Creates Aspose.Cells workbooks, either loaded from a stream or empty, and runs each one through
 * a shared configure step.
 */
using System.IO;
using Aspose.Cells;

internal static class WorkbookFactory
{
    public static Workbook LoadWorkbook(Stream stream, LoadOptions options)
    {
        // Load options are configured before the Workbook constructor reads them.
        Configure(options);
        return new Workbook(stream, options);
    }

    public static Workbook CreateWorkbook()
    {
        Workbook workbook = new Workbook();
        // A new workbook is configured after construction, because Configure takes any object.
        Configure(workbook);
        return workbook;
    }

    private static void Configure(object workbookOptions)
    {
        bool isLocked = FileLockManager.Instance.IsLocked();
        string name = ResourceStrings.Get(1061144736);
        // Passes the target, the current lock state and a resource-provided name to the shared
        // WorkbookHandler instance.
        SingletonHolder<WorkbookHandler>.GetInstance().ProcessText<object>(workbookOptions, isLocked, name);
    }
}
