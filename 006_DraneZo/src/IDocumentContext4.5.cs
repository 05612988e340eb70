/// <summary>
/// Layout context exposing items, root, cursor, style, frame, metrics and bounds, along with
/// origin, repositioning and reset.
/// </summary>
internal interface IDocumentContext4 {
vlm<ContentFilter> GetItems();
ydo GetRoot();
ped GetCursor();
xps GetStyle();
vah GetFrame();
clm GetLayout();
rwc GetRange();
lye GetMetrics();
tkd GetBounds();
System.Drawing.PointF GetOrigin();
void SetPosition(float x, float y, bool relative);
void Reset();
}
