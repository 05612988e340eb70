/// <summary>
/// Builds UUE documents: CanBuild lists only CompressionFileType.Uue, and each CreateDocument call
/// returns a new UueArchiveSource.
/// </summary>
internal sealed class UueBuilder : DocumentProducer
{
    public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanBuild;

    static UueBuilder()
    {
        CanBuild = new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.CompressionFileType.Uue };
    }

    public UueBuilder()
    {
    }

    public override IDocument CreateDocument()
    {
        return new UueArchiveSource();
    }
}
