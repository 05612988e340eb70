/*
 * Each EPUB version keeps its version number as its value, so Epub2 is 2 and Epub3 is 3.
 */
using Aspose.Cells;
namespace Aspose.Cells.EPUB
{
	internal enum EpubVersion
	{ Epub2 = 2, Epub3 = 3 };
}
