/// <summary>
/// Wraps an IImageResources source as the accessor for the image resource block metadata type.
/// Update and Refresh both call the source's Update, and Apply returns packages unchanged.
/// </summary>
internal sealed class ImageResourceBlockHandler : MetadataAccessorBase<GalnoRas.Metadata.Formats.Image.ImageResourcePackage> {
    private readonly IImageResources resources;
    public ImageResourceBlockHandler(IImageResources a) : base(GalnoRas.Metadata.Common.MetadataType.ImageResourceBlock, a) {
        resources = a;
    }
    protected override bool Update() {
        return resources.Update();
    }
    protected override void Refresh() {
        // Makes the same call as Update but drops its success flag.
        resources.Update();
    }
    protected override GalnoRas.Metadata.Formats.Image.ImageResourcePackage Apply(GalnoRas.Metadata.Formats.Image.ImageResourcePackage a) {
        return a;
    }
}
