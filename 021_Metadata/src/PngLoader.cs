/*
 * Recognizes PNG input by its fixed signature and hands the stream to PngRootPackage for reading.
 */
using System.IO;
using System.Text;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class PngLoader : MetadataLoaderBase
{
    private static readonly byte[] Signature = new byte[] {
        137, 80, 78, 71, 13, 10, 26, 10 };
    private static readonly Encoding TextEncoding = Encoding.ASCII;

    [global::System.Runtime.CompilerServices.SpecialName]
    internal override FileFormat GetFileFormat() {
        return FileFormat.Png;
    }
    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options) {
        BinaryStreamCodec codec = new BinaryStreamCodec(TextEncoding, true);
        // Reads Signature.Length (eight) bytes from the stream and compares them byte by byte. A
        // mismatch returns null instead of throwing.
        if (!ArrayHelper.BytesEqual(codec.ReadBytes(stream, Signature.Length), Signature)) {
            return null;
        }
        return new PngRootPackage(stream);
    }

}
