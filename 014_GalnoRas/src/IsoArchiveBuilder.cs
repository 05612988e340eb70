/// <summary>
/// Lists ISO as the only type it builds, and returns a new IsoArchiveDocument from each
/// CreateDocument call.
/// </summary>
internal sealed class IsoArchiveBuilder : DocumentProducer
{
    public IsoArchiveBuilder()
    {
    }

    public static readonly global::System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanBuild = new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.CompressionFileType.Iso
    };

    public override IDocument CreateDocument()
    {
        return new IsoArchiveDocument();
    }
}
