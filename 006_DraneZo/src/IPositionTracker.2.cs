/// <summary>
/// Extends IOutlineNode and nvn with position tracking. It finds a position from an offset and an
/// hwt kind, or sets one from a jkj. Start, end and current hwu markers each have an IsSet query,
/// and three tjb ranges are exposed.
/// </summary>
internal interface IPositionTracker : IOutlineNode, nvn {
    int FindPosition(int offset, hwt kind);
    void SetPosition(jkj position);
    hwu GetStartMarker();
    bool IsStartMarkerSet();
    hwu GetEndMarker();
    bool IsEndMarkerSet();
    hwu GetCurrentMarker();
    bool IsCurrentMarkerSet();
    tjb GetFirstRange();
    tjb GetSecondRange();
    tjb GetThirdRange();
}
