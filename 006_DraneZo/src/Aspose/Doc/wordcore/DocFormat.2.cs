/*
 * Picks between the Doc (0, the default) and DocX (1) formats.
 */
namespace Aspose.Doc.wordcore;

internal enum DocFormat
{
	Doc,
	DocX
}
