/*
 * Drawing surface with a stored state: Save and Restore bracket changes, SetState and CopyFrom set
 * it directly, and Apply adjusts it by a Spacing. Primitives cover lines, three-point curves,
 * plain and rounded rectangles, and ellipses and arcs that take an angle, with ellipse and arc
 * overloads adding a fill flag. GetOwner and GetIsEmpty report who holds the context and whether
 * it has content.
 */
using System;

internal interface IRenderContext
{
    PointCoordinate GetState();

    void SetState(PointCoordinate state);

    bool GetIsEmpty();

    System.Object GetOwner();

    void CopyFrom(IRenderContext source, Spacing spacing);

    void Save();

    void Restore();

    void Apply(Spacing spacing);

    void DrawLine(float x1, float y1, float x2, float y2);

    void DrawCurve(float x1, float y1, float x2, float y2, float x3, float y3);

    void DrawRoundedRectangle(float x, float y, float width, float height, float radius);

    void DrawRectangle(float x, float y, float width, float height);

    void DrawEllipse(float x, float y, float width, float height, float angle);

    void DrawEllipse(float x, float y, float width, float height, float angle, bool fill);

    void DrawArc(float x, float y, float width, float height, float rotation, float startAngle, float sweepAngle);

    void DrawArc(float x, float y, float width, float height, float rotation, float startAngle, float sweepAngle, bool fill);
}
