/*
 * Holds content settable from a Stream or a string, and reports its type.
 */
using System.IO;

internal interface IContentHolder
{
	string GetContentType();

	void SetContent(Stream content);

	void SetContent(string content);
}
