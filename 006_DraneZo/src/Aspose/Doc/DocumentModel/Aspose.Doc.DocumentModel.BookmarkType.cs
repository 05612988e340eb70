/*
 * Two bookmark boundary kinds, numbered implicitly: Start is 0 and End is 1.
 */
namespace Aspose.Doc.DocumentModel
{
    internal enum BookmarkType
    {
        Start,
        End
    }
}
