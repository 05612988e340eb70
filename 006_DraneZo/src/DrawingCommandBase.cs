/// <summary>
/// Base for drawing commands: every draw method is virtual with an empty body, so a subclass
/// overrides only the shapes it handles and calls for the rest do nothing. Each command may hold a
/// parent command, set in the constructor and read through GetParent, so commands can be linked
/// into a chain.
/// </summary>
class DrawingCommandBase
{
    /// <summary>
    /// Assigned only in the constructor and never changed afterwards.
    /// </summary>
    DrawingCommandBase parent;

    public DrawingCommandBase(DrawingCommandBase newBucket)
    {
        parent = newBucket;
    }

    public DrawingCommandBase GetParent()
    {
        DrawingCommandBase command = this;
        var result = command.parent;
        return result;
    }

    /// <summary>
    /// Overrides need not call this base method, since it draws nothing.
    /// </summary>
    public virtual void DrawText(StyledFont graphics, ColorValue6 settings, ColorValue6 optSettings, System.Drawing.PointF orgPoint, string text, System.Drawing.SizeF size, float adjustement, string textToWrite)
    {
    }

    public virtual void DrawQuadrilateral(System.Drawing.PointF point1, System.Drawing.PointF point2, System.Drawing.PointF point3, System.Drawing.PointF point4)
    {
    }

    public virtual void DrawLabel(System.Drawing.PointF choice, string value)
    {
    }

    public virtual void DrawImage(System.Drawing.SizeF orgSize, System.Drawing.PointF point, byte[] content, CompileContext decodeArray, string colorSpace)
    {
    }

    public virtual void DrawPolyline(System.Collections.Generic.List<System.Drawing.PointF> orgPointList)
    {
    }

    public virtual void DrawTextBox(System.Drawing.PointF origMtrx, string value, System.Drawing.SizeF size, bool fieldValueIsExportValue)
    {
    }

    public virtual void DrawTextLines(System.Drawing.PointF origMtrx, string font, System.Collections.Generic.List<string> charArray, int fontSize, System.Drawing.RectangleF format)
    {
    }

    public virtual void DrawToggle(System.Drawing.PointF origPoint, string text, bool pdfDocument, System.Drawing.RectangleF size)
    {
    }

    public virtual void DrawEllipse(System.Drawing.PointF origMatrix, System.Drawing.SizeF size, float radius, float adjustement)
    {
    }

    public virtual void DrawPicture(GraphicsStateParameters gsParams)
    {
    }

    public virtual void DrawSymbol(System.Drawing.PointF point, string text, int size)
    {
    }
}
