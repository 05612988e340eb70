/*
 * Marks a bookmark boundary as either its start or its end.
 */
namespace Aspose.Doc.DocumentModel
{
	internal enum BookmarkType
	{
		Start,
		End
	}
}
