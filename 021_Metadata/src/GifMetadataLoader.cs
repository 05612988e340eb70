/*
 * Loads a GIF root package when the stream begins with the three characters "GIF". The characters
 * are read through a BinaryStreamCodec using GifReader.Utf8. Any other start, or any exception,
 * yields null instead of throwing.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class GifMetadataLoader : MetadataLoaderBase
{
	internal override FileFormat GetFileFormat()
	{
		return FileFormat.Gif;
	}

	protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options)
	{
		RootMetadataPackage package = null;
		BinaryStreamCodec reader = new BinaryStreamCodec(GifReader.Utf8, false);
		try
		{
			if (reader.ReadString(stream, 3) == "GIF")
			{
				package = new GifRootPackage(stream);
			}
			else
			{
				package = null;
			}
		}
		catch
		{
			package = null;
		}

		return package;
	}
}
