/*
 * Maps a file extension to its file format through a table filled once from the supported file
 * types.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

internal static class FileFormatLookup
{
	private static readonly Dictionary<string, FileFormat> formats = new Dictionary<string, FileFormat>();

	static FileFormatLookup()
	{
		foreach (FileType fileType in FileType.GetSupportedFileTypes())
		{
			// Add throws on a repeated extension, which fails the type's static initialization.
			FileFormatLookup.formats.Add(fileType.Extension, fileType.FileFormat);
		}
	}

	internal static FileFormat GetFormat(string extension)
	{
		string key = extension.ToLowerInvariant();
		// Unmatched extensions give FileFormat.Unknown instead of throwing.
		return FileFormatLookup.formats.ContainsKey(key) ? FileFormatLookup.formats[key] : FileFormat.Unknown;
	}
}
