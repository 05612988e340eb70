/*
 * Measures fdh text into DrawCommand arrays, optionally constrained by a SizeF.
 */
using System.Drawing;

internal interface ITextMeasurer2
{
	DrawCommand[] Measure(fdh text);

	DrawCommand[] Measure(fdh text, SizeF size);
}
