/*
 * Path receiver that exposes its builder and brush and accepts segments, whole paths and a stack
 * writer.
 */
using DraneZo;

internal interface IPathSink
{
    IPathBuilder2 GetPath();

    void AddPathSegment(IPoint2 point, double x, double y, string command, double width, double height);

    void AddPath(IDocumentWriter4 writer);

    void AttachWriter(IStackWriter writer);

    IBrush GetBrush();
}
