/// <summary>
/// Abstract stream filter that is configured with gjm settings and returns a filtered stream for an
/// input stream; both members carry RequiresMarker.
/// </summary>
internal abstract class StreamFilter3 {
    [RequiresMarker(true)]
    internal abstract System.IO.Stream Filter(System.IO.Stream input);
    [RequiresMarker(true)]
    internal abstract void Configure(gjm settings);
}
