/*
 * Layout state for placing elements: anchor positions, measures along either axis, size and
 * offset, width, height and a fixed flag. It also provides a parser and stroke and fill sources,
 * both marked Style(true).
 */
using System.Drawing;
internal interface ILayoutContext {
    PointF GetPosition(roa anchor);
    double GetMeasure(aakv measure, bool horizontal);
    void SetSize(double width, double height);
    PointF GetOffset();
    void SetOffset(PointF offset);
    IDoubleParser GetParser();
    [Style(true)]
    IStrokeSource GetStrokeSource();
    [Style(true)]
    IFillSource Resolve(xoq source, GlyphKey key);
    double GetWidth();
    double GetHeight();
    bool IsFixed();
    void SetFixed(bool value);
}
