/*
 * Writes text or integers, optionally at a page or point. It also records per-page rectangular
 * regions, returned as lists keyed by page number.
 */
using System.Collections.Generic;
using System.Drawing;
internal interface IRegionTextWriter {
    void Write(string text);
    void Write(int value);
    void WriteAt(int page, string text);
    void WriteAt(PointF point, int page, string text);
    void SetRegion(int page, RectangleF region);
    IDictionary<int, List<RectangleF>> GetRegions();
}
