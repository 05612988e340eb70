/*
 * Loads a DNG root package when SelneNo.Image.GetFileFormat identifies the stream as DNG. It
 * returns null on any other format or on any exception, so a null result means this loader cannot
 * read the stream.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image.Dng;
using GalnoRas.Metadata.Options;

internal sealed class DngMetadataLoader : MetadataLoaderBase
{
	internal override FileFormat GetFileFormat()
	{
		return FileFormat.Dng;
	}

	protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options)
	{
		RootMetadataPackage package;
		try
		{
			if (SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Dng)
			{
				package = new DngRootPackage(stream);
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
