/// <summary>
/// Page canvas exposing page items, header, footer, margins, bounds, scale, origin, clip area and
/// layout, along with a movable cursor and a reset.
/// </summary>
internal interface IPageCanvas
{
    xg<IBinaryDocument> GetPageItems();
    hkh GetHeader();
    zee GetFooter();
    nna GetMargins();
    gbe GetBounds();
    qec GetScale();
    xfs GetOrigin();
    bpx GetClipArea();
    wxs GetLayout();
    System.Drawing.PointF GetCursorPosition();
    void MoveCursor(float x, float y, bool flag);
    void Reset();
}
