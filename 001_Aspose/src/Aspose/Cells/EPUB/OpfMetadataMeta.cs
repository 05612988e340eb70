/*
 * Holds one OPF metadata meta element: id, name, text and content.
 */
namespace Aspose.Cells.EPUB
{
    class OpfMetadataMeta
    {
        public string Id;

        public string Name;

        public string Text;

        public string Content;
    }
}
