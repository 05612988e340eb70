/// <summary>
/// A disposable resource that holds an IPathBuilder4 state and a PointF offset, both of which can
/// be read and replaced.
/// </summary>
internal interface IDrawSurface : ISegmentHolder, IBinaryStore, ITypedResource, System.IDisposable {
    IPathBuilder4 GetState();
    void SetState(IPathBuilder4 state);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF offset);
}
