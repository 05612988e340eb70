/*
 * Marks a bookmark boundary as Start or End; Start is 0, so a default value reads as Start.
 */
namespace Aspose.Doc.DocumentModel
{
    internal enum BookmarkType
    {
        Start,
        End
    }
}
