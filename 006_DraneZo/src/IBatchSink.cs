/// <summary>
/// Sink that writes batches of TrackNode items to a ResultSink. It also takes a render target and
/// offers commit and rollback.
/// </summary>
internal interface IBatchSink {
    void WriteBatch(System.Collections.Generic.List<TrackNode> nodes, ResultSink sink);
    void SetTarget(RenderTarget target);
    void Commit();
    void Rollback();
}
