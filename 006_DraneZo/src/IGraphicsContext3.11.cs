/*
 * Drawing context that offers Save and Restore, translation, font setting and reset, and drawing
 * of plain strings, styled text and images.
 */
using System.Drawing;

internal interface IGraphicsContext3 {
    void Translate(float x, float y);
    void Save();
    void SetFont(FontHandle font, float size, FontStyle type, string fontRendering);
    void Restore();
    void DrawString(string text);
    void ResetFont();
    void DrawText(RectangleF bounds, Color2 color, string styled);
    void DrawImage(Image2 item, string rendering);
}
