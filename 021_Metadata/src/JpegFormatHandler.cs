/*
 * Detects JPEG input by its first two bytes, 0xFF then 0xD8, and on a match hands the stream to a
 * JpegRootPackage; otherwise loading yields null.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class JpegFormatHandler : MetadataLoaderBase
{
	internal override FileFormat GetFileFormat()
	{
		return FileFormat.Jpeg;
	}

	protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
	{
		byte[] array = new byte[8];
		stream.Seek(0L, SeekOrigin.Begin);
		// Eight bytes must be read, so a stream shorter than eight bytes returns null even when
		// the marker is valid.
		if (stream.Read(array, 0, array.Length) == array.Length && array[0] == byte.MaxValue && array[1] == 216)
		{
			return new JpegRootPackage(stream);
		}
		return null;
	}
}
