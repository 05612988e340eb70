/*
 * Marks a bookmark item as its Start (value 0) or End (value 1).
 */
namespace Aspose.Doc.DocumentModel
{
  internal enum BookmarkType
  {
    Start,
    End,
  }
}
