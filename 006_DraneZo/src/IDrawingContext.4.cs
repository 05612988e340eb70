/// <summary>
/// Getters for the current drawing state (path, pen, brush, clip, transform, font, fill, stroke and
/// location), plus MoveTo with a relative flag and Close.
/// </summary>
internal interface IDrawingContext
{
    vlc<IBinaryValue> GetHandles();
    tqe GetPath();
    qet GetPen();
    cpq GetBrush();
    bok GetClip();
    nim GetTransform();
    jbe GetFont();
    grj GetFill();
    fgy GetStroke();
    System.Drawing.PointF GetLocation();
    void MoveTo(float x, float y, bool relative);
    void Close();
}
