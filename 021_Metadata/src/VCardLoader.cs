/*
 * Recognizes vCard input by checking its start with VCardReader. When the start matches, it builds
 * a VCardRootPackage over the same stream; otherwise LoadPackage returns null rather than
 * throwing.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.BusinessCard;
using GalnoRas.Metadata.Options;

internal sealed class VCardLoader : MetadataLoaderBase
{
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override FileFormat GetFileFormat() {
        return FileFormat.VCard;
    }
    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options) {
        VCardReader reader = new VCardReader(stream);
        if (!reader.IsVCardStart()) {
            return null;
        }
        return new VCardRootPackage(stream);
    }

}
