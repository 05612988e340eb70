/*
 * Declares a qso region with validity, bounds, a clip region, intersection, a mode and a kind,
 * plus rendering given qso regions into an ida target.
 */
using DraneZo;

internal interface IRegionRenderer
{
    bool IsValid();
    qso GetBounds();
    void SetBounds(qso bounds);
    ejh GetMode();
    ity GetKind();
    qso GetClipRegion();
    qso Intersect(qso other);
    void Render(ida target, ejh mode, qso[] regions);
}
