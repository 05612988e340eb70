/// <summary>
/// Path-building contract with a settable pen, a closed-state test and cloning. Figures are opened
/// with BeginFigure and closed with CloseFigure. Geometry is added as lines, three-point curves,
/// arcs, rectangles, ellipses and pies, or by appending another cursor or segment through an
/// IPathBuilder3.
/// </summary>
[ElementKind(ApiLevel.Extended)]
internal interface IPathCursor
{
    FillMode GetPen();

    void SetPen(FillMode brush);

    bool IsClosed();

    object Clone();

    void Append(IPathCursor path, IPathBuilder3 transform);

    void BeginFigure();

    void CloseFigure();

    void AddSegment(IPathBuilder3 transform);

    void AddLine(float x1, float y1, float x2, float y2);

    void AddCurve(float x1, float y1, float x2, float y2, float x3, float y3);

    void AddArc(float x1, float y1, float x2, float y2, float startAngle);

    void AddRectangle(float x, float y, float width, float height);

    void AddEllipse(float centerX, float centerY, float xRadius, float yRadius, float rotation);

    /// <summary>
    /// This overload adds a connect flag that the shorter ellipse and pie forms do not take.
    /// </summary>
    void AddEllipse(float centerX, float centerY, float xRadius, float yRadius, float rotation, bool connect);

    void AddPie(float centerX, float centerY, float xRadius, float yRadius, float rotation, float startAngle, float sweepAngle);

    void AddPie(float centerX, float centerY, float xRadius, float yRadius, float rotation, float startAngle, float sweepAngle, bool connect);
}
