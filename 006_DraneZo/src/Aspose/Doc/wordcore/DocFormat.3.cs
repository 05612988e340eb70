/*
 * Tells apart the two document formats handled: the older Doc format and DocX.
 */
namespace Aspose.Doc.wordcore
{
	internal enum DocFormat
	{
		Doc,
		DocX
	}
}
