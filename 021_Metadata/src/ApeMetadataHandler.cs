/// <summary>
/// Adapts one ApePackageSource to the metadata accessor base. The presence check, reload, read and
/// replacement of the APE package all go straight to that source, which is also passed to the base
/// constructor. Only the last override builds a new empty ApePackage, without touching the source.
/// </summary>
internal sealed class ApeMetadataHandler : MetadataAccessorBase<GalnoRas.Metadata.Formats.Audio.ApePackage>
{
    private readonly ApePackageSource source;

    public ApeMetadataHandler(GalnoRas.Metadata.Common.MetadataType metadataType, ApePackageSource source)
        : base(metadataType, source)
    {
        this.source = source;
    }

    protected override bool __nbd955bc055dddab4acc8ba2c()
    {
        return source.HasPackage();
    }

    protected override void Reload()
    {
        source.Reload();
    }

    protected override GalnoRas.Metadata.Formats.Audio.ApePackage GetPackage()
    {
        return source.GetPackage();
    }

    protected override void SetPackage(GalnoRas.Metadata.Formats.Audio.ApePackage package)
    {
        source.SetPackage(package);
    }

    protected override GalnoRas.Metadata.Formats.Audio.ApePackage __nbab56ded3b5f1cc2a4b6cd78()
    {
        return new GalnoRas.Metadata.Formats.Audio.ApePackage();
    }
}
