/*
 * Graphics state exposing its contents, path, brush, pen, font, matrix, clip, state, style and
 * current position, plus moving that position and flushing.
 */
using System.Drawing;

internal interface IGraphicsState
{
    ResultSet<IFileEntry2> GetContents();
    PathData GetPath();
    BrushData GetBrush();
    PenData GetPen();
    FontData GetFont();
    MatrixData GetMatrix();
    ClipData GetClip();
    StateData GetState();
    StyleData GetStyle();
    PointF GetPosition();

    void MoveTo(float x, float y, bool relative);

    void Flush();
}
