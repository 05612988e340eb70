/// <summary>
/// Disposable source of start and end ranges, points and bound points.
/// </summary>
internal interface IRangeProvider : lrs, tvq, System.IDisposable {
    xwx GetStartRange();
    xwx GetEndRange();
    yik GetStartPoint();
    yik GetEndPoint();
    yik GetBoundsStart();
    yik GetBoundsEnd();
}
