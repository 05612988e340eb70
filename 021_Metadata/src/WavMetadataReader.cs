using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;
using GalnoRas.Metadata.Options;
using FileFormat = GalnoRas.Metadata.Common.FileFormat;

/// <summary>
/// Basic operations on RIFF files
/// </summary>
internal sealed class WavMetadataReader : MetadataLoaderBase
{
    /// <summary>
    /// Gets the file format.
    /// </summary>
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Wav;
    }

    /// <summary>
    /// Reads metadata from byte stream.
    /// </summary>
    /// <param name="stream">Byte stream</param>
    /// <param name="loadOptions">Load options.</param>
    /// <returns>Metadata package.</returns>
    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        var wavpackage = new WavLoader(stream);
        // The header probe decides the format, and a stream that fails it yields null instead of a
        // package.
        if (wavpackage.TryReadHeader())
        {
            return new WavRootPackage(stream);
        }

        return null;
    }
}
