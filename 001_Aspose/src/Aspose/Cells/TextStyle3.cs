/*
 * Plain holder pairing a Font with its text.
 */
namespace Aspose.Cells;

internal sealed class TextStyle3
{
	internal Font TextFont;

	internal string Text;
}
