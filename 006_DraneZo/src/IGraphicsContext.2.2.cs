/*
 * Drawing target that draws strings, text with fill and stroke resources, and image bytes, and
 * also takes transform, font, document, save and restore calls.
 */
using System.Drawing;

internal interface IGraphicsContext
{
  void DrawString(string text, kyg font, PointF location, float size);

  void DrawText(string text, ITypedResource fill, ITypedResource stroke);

  void DrawImage(byte[] data, fre format, RectangleF bounds, fsf options);

  void ApplyTransform(wao transform);

  void Save();

  void SetDocument(Document3 document);

  void Restore();

  void SetFont(kyg font);
}
