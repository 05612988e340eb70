/*
 * Abstract base whose subclasses return an EntryKind from CreateReader.
 */
using Aspose.Cells;
internal abstract class ReaderBase
{
	internal abstract EntryKind CreateReader();
}
