/// <summary>
/// Lists Z as the only type it builds, and returns a new ZipArchiveWrapper from each CreateDocument
/// call.
/// </summary>
internal sealed class ZArchiveBuilder : DocumentProducer
{
    public ZArchiveBuilder()
    {
    }

    public static readonly global::System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanBuild = new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.CompressionFileType.Z
    };

    public override IDocument CreateDocument()
    {
        return new ZipArchiveWrapper();
    }
}
