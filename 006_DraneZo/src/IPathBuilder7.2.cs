/*
 * Path figure builder: segment, close, begin/end figure and reset operations, plus many get/set
 * properties for edges, margins, columns and rows, placement, opacity, matrix and brush.
 */
using System.Drawing;

internal interface IPathBuilder7
{
    void AddSegment(IFloatProperties segment);
    void MoveToStart();
    void ClosePath();
    void BeginFigure();
    void EndFigure();
    void Reset();
    float GetLeft();
    void SetLeft(float value);
    float GetTop();
    void SetTop(float value);
    float GetRight();
    void SetRight(float value);
    int GetMode();
    /// <summary>
    /// SetRect takes an integer path plus ascent, descent, line spacing and cell height as floats.
    /// </summary>
    void SetRect(int path, float ascent, float descent, float lineSpacing, float cellHeight);
    PointF GetLocation();
    void SetLocation(PointF value);
    RectangleF GetArea();
    void SetArea(RectangleF value);
    float GetMarginTop();
    void SetMarginTop(float value);
    float GetMarginBottom();
    void SetMarginBottom(float value);
    int GetColumns();
    void SetColumns(int value);
    int GetRows();
    void SetRows(int value);
    int GetIndex();
    void SetIndex(int value);
    int GetPriority();
    void SetPriority(int value);
    float GetOpacity();
    void SetOpacity(float value);
    /// <summary>
    /// Like GetMode, which has no setter, SetZOrder has no matching getter; the other properties
    /// here come in pairs.
    /// </summary>
    void SetZOrder(int value);
    PointF GetOrigin();
    void SetOrigin(PointF value);
    PointF GetOffset();
    void SetOffset(PointF value);
    /// <summary>
    /// Size is typed as PointF rather than SizeF.
    /// </summary>
    PointF GetSize();
    void SetSize(PointF value);
    IFloatProperties GetMatrix();
    void SetMatrix(IFloatProperties value);
    /// <summary>
    /// TryApply takes an AffineMatrix and a forMeasure flag and reports the outcome as a bool.
    /// </summary>
    bool TryApply(AffineMatrix matrix, bool forMeasure);
    oib GetBrush();
    void SetBrush(oib value);
}
