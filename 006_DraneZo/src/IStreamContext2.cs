/// <summary>
/// Stream context with an active flag, position, bounds, border, presentation, offset, point
/// translation, and Draw onto a canvas with a border and points.
/// </summary>
internal interface IStreamContext2
{
    bool IsActive();

    Point2 GetPosition();

    void SetBounds(Point2 bounds);

    BorderInfo GetBorder();

    IPresentation GetPresentation();

    Point2 GetOffset();

    Point2 Translate(Point2 point);

    void Draw(Canvas canvas, BorderInfo border, Point2[] points);
}
