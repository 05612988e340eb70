/*
 * Hands out a TextWriter for callers to write through.
 */
using System.IO;

internal interface ITextWriterProvider
{
	TextWriter GetWriter();
}
