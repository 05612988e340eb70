/*
 * Returns an MP3 root package only when Id3Reader reports a tag or Id3V2Reader reads one.
 * Otherwise it returns null, which signals that no package was loaded.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;
using GalnoRas.Metadata.Options;

/// <summary>
/// Loads the metadata package of MP3 audio file.
/// </summary>
internal sealed class Mp3Loader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Mp3;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        Id3Reader id3Reader = new Id3Reader(stream);
        Id3V2Reader id3V2Reader = new Id3V2Reader(stream);

        // The || short-circuits, so the ID3v2 tag is read only when the first reader finds no tag.
        if (id3Reader.HasTag() || id3V2Reader.ReadTag() != null)
            return new MP3RootPackage(stream);

        return null;
    }
}
