/*
 * Two raw strings kept for a defined name.
 */
namespace Aspose.Cells.OpenXML
{
    internal class DataKeepName
    {
        internal string WorkbookParameterString = null;
        internal string PublishToServerString = null;
    }
}
