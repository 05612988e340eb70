/*
 * Media loading contract that turns bytes of a given kind into strings, resolves names to paths by
 * reference, stores content, and reads or writes text on streams.
 */
using System.IO;

internal interface IMediaLoader
{
	MediaSource GetSource();

	string LoadBytes(byte[] data, MediaKind kind, string name);

	string LoadBytesAsync(byte[] data, MediaKind kind, string name);

	bool TryResolve(string name, ref string path);

	void Store(string name, string content);

	string ReadText(Stream stream, string name);

	void WriteText(Stream stream, string text);

	string FormatRange(int start, int end);

	string ReadAll(Stream stream, string name);

	string GetDefault();
}
