/// <summary>
/// Abstract stream transform that also has a Configure step taking a metadata writer.
/// </summary>
internal abstract class StreamTransform {
    [ReturnsNew(true)]
    internal abstract System.IO.Stream Transform(System.IO.Stream input);
    [ReturnsNew(true)]
    internal abstract void Configure(MetadataWriter writer);
}
