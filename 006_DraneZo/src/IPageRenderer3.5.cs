using System.Drawing;

internal interface IPageRenderer3
{
    void DrawString(string text, xaj font, PointF location, float size);

    void DrawText(string text, ISessionScope first, ISessionScope second);

    void DrawImage(byte[] data, ImageBytes image, RectangleF bounds, ftz options);

    void DrawPath(dwr path);

    /// <summary>
    /// The interface does not pair Save with Restore, so callers must keep the two balanced
    /// themselves.
    /// </summary>
    void Save();

    void SetDocument(GraphicsStateValue state);

    void Restore();

    void Reset();

    void SetFont(xaj font);
}
