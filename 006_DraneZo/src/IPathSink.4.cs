/// <summary>
/// Accepts one path segment through an IWriter.
/// </summary>
internal interface IPathSink {
    void AddSegment(IWriter writer);
}
