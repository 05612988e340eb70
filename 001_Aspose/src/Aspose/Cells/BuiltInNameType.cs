/*
 * Names the built-in defined names a workbook can carry, such as print area, print titles and
 * filter database.
 */
namespace Aspose.Cells
{
    internal enum BuiltInNameType
    {
        ConsolidateArea,
        AutoOpen,
        AutoClose,
        Extract,
        Database,
        Criteria,
        PrintArea,
        PrintTitles,
        Recorder,
        DataForm,
        AutoActivate,
        AutoDeactivate,
        SheetTitle,
        FilterDatabase,
    }
}
