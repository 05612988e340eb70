/*
 * Parses the EBML element tree from the active stream, then builds a Matroska package from its
 * elements and segment, passing the flag through.
 */
using GalnoRas.Metadata.Formats.Video;

internal sealed class MatroskaPackageLoader : BinaryStreamBase
{
    public MatroskaPackage LoadPackage(bool r)
    {
        EbmlTreeReader doc = new EbmlTreeReader(ActiveStream);
        var segment = doc.ReadDocument();
        return MatroskaPackageBuilder.BuildPackage(doc.Elements, segment, r);
    }
}
