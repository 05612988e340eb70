/*
 * Holds one OPF metadata date together with its text and event.
 */
namespace Aspose.Cells.EPUB
{
    class OpfMetadataDate
    {
        public string Text;

        public string Event;
    }
}
