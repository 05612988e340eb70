/*
 * Two values naming a bookmark's Start (0, the default) and End (1).
 */
namespace Aspose.Doc.DocumentModel;

internal enum BookmarkType
{
	Start,
	End
}
