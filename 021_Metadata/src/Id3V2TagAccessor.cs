/// <summary>
/// Adapts an IId3TagHandler to the accessor base for ID3v2 tags, registered under
/// MetadataType.ID3V2: the presence, read, remove and validate hooks all delegate to the same
/// handler, and an empty tag is created fresh.
/// </summary>
internal sealed class Id3V2TagAccessor : MetadataAccessorBase<GalnoRas.Metadata.Formats.Audio.ID3V2Tag> {
    private readonly IId3TagHandler tagHandler;
    /// <summary>
    /// Initializes a new instance of the <see cref="Id3V2TagAccessor" /> class.
    /// </summary>
    /// <param name="tagHandler">The media information</param>
    public Id3V2TagAccessor(IId3TagHandler tagHandler) : base(GalnoRas.Metadata.Common.MetadataType.ID3V2, tagHandler) {
        this.tagHandler = tagHandler;
    }
    protected override GalnoRas.Metadata.Formats.Audio.ID3V2Tag CreateEmptyPackage() {
        return new GalnoRas.Metadata.Formats.Audio.ID3V2Tag();
    }
    protected override bool HasPackage() {
        return this.tagHandler.HasId3V2Tag();
    }
    protected override GalnoRas.Metadata.Formats.Audio.ID3V2Tag ReadPackage() {
        // The handler's result is cast to ID3V2Tag, so a tag of another type throws
        // InvalidCastException.
        return (GalnoRas.Metadata.Formats.Audio.ID3V2Tag)this.tagHandler.ReadId3V2Tag();
    }
    protected override void RemovePackage() {
        this.tagHandler.RemoveId3V2Tag();
    }
    protected override void ValidatePackage(GalnoRas.Metadata.Formats.Audio.ID3V2Tag package) {
        ValidationResult result = tagHandler.Validate((GalnoRas.Metadata.Formats.Audio.ID3Tag)package);
        // Invalid tags are rejected with the handler's collected errors; a valid tag returns
        // without changes.
        if (!result.GetIsValid()) {
            throw new GalnoRas.Metadata.Exceptions.MetadataValidationException(result.GetErrors());
        }
    }
}
