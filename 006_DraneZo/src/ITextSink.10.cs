/*
 * Reads text as a string and writes text from a Stream or a string.
 */
using System.IO;

internal interface ITextSink
{
	string ReadText();
	void WriteText(System.IO.Stream stream);
	void WriteText(string text);
}
