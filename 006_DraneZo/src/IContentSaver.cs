/*
 * Saves content to a stream or to a path and returns a ContentDocument.
 */
using System.IO;

internal interface IContentSaver
{
	ContentDocument Save(Stream stream, string name, kcb options);

	ContentDocument Save(string path, string name, kcb options);
}
