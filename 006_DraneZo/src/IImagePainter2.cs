using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IImagePainter2 : IGraphicsState4, IPageSize
{
    /// <summary>
    /// Location and size are float-based, so fractional placement is allowed.
    /// </summary>
    void DrawImage(ffe image, PointF location, SizeF size);
}
