/*
 * Opens the stream of a named entry. It falls back to the loader's own file name and appends a
 * fixed extension when the name has none.
 */
using System.IO;

internal sealed class FileStreamLoader : ResourceSource2
{
	internal override Stream OpenStream(string fileName = null)
	{
		string text = (fileName != null) ? fileName : this.GetFileName();
		if (Path.GetExtension(text) == string.Empty)
		{
			text += StringDecoder2.GetString(1580285925);
		}
		return this.GetEntry(text, true).GetStream();
	}
}
