/// <summary>
/// Generic position-tracking collection of T0 items. It offers indexed and current access, segment
/// and tree views, range formatting and node splicing.
/// </summary>
internal interface IIndexedCollection3<T0> : IPositionTracker {
    T0 Get(int index);
    T0 GetCurrent();
    ISegmentCollection GetSegments();
    INodeTree GetTree();
    void SetTracking(bool enabled);
    T0 GetStartPoint(int index);
    string FormatRange(T0 start, T0 end);
    void SpliceNode(T0 node, int start, int count, T0 replacement);
}
