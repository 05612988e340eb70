/// <summary> Graphics processor. </summary>
internal interface IGraphicsCanvas2
{
/// <summary>
/// LineTo, CurveTo and ClosePath take path geometry, while Fill and Stroke take no arguments, so
/// they act on state held by the implementation.
/// </summary>
void LineTo(float x, float y);
void ClosePath();
void CurveTo(float angle, float x, float y);
void Fill();
void Stroke();
void SetLineWidth(float angle);
/// <summary>
/// The two text methods differ in x adjustment: it is a float here and a string in
/// DrawAnnotatedText.
/// </summary>
void DrawText(TextRun2 text, string fontName, float fontSize, System.Drawing.FontStyle fontStyle, TextLayout3 textState, float xAdjust, string yAdjust);
void DrawAnnotatedText(TextRun2 text, string fontName, float fontSize, System.Drawing.FontStyle fontStyle, TextLayout3 textState, string xAdjust, string yAdjust);
void DrawImage(float x, float y, ImageSource rect, string color);
} // END interface
