/*
 * Supplies a TextReader over the implementer's text for sequential reading.
 */
using System.IO;

internal interface ITextSource2
{
	TextReader GetTextReader();
}
