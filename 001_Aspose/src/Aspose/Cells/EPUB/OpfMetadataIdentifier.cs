/*
 * Holds one OPF metadata identifier: its id, scheme and text.
 */
namespace Aspose.Cells.EPUB
{
    class OpfMetadataIdentifier
    {
        public string Id;

        public string Scheme;

        public string Text;
    }
}
