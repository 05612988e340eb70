/*
 * Path and text drawing calls: move, begin, end and close paths, set a color from three floats and
 * a line width. It draws plain text, hex-coded text with its characters, or a label placed in a
 * LabelBox.
 */
using DraneZo;
using System.Drawing;
internal interface ITextPainter
{
  void MoveTo(float x, float y);

  void ClosePath();

  void SetColor(float a, float b, float c);

  void BeginPath();

  void EndPath();

  void SetLineWidth(float width);

  void DrawText(
    FontResource font,
    string encoding,
    float fontSize,
    FontStyle fontStyle,
    Vertex colorFill,
    float renderingMode,
    string s);

  void DrawHexText(
    FontResource font,
    string encoding,
    float fontSize,
    FontStyle fontStyle,
    Vertex color,
    string hexCode,
    string chars);

  void DrawLabel(
    float x,
    float y,
    LabelBox rectangle,
    string s);
}
