/*
 * Holds one OPF metadata creator: text, role, file-as and alternate script.
 */
namespace Aspose.Cells.EPUB
{
    class OpfMetadataCreator
    {
        public string Text;

        public string Role;

        public string FileAs;

        public string AlternateScript;

    }
}
