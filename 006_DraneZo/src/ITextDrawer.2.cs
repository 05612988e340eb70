/*
 * Text drawing contract with MoveTo, line cap and width, a three-float color, and BeginText and
 * EndText. Its two DrawText overloads differ only in the sixth argument, a float in one and a
 * string in the other. DrawImage places an hrb at two floats.
 */
using System.Drawing;

internal interface ITextDrawer
{
    void MoveTo(float p0, float p1);
    void ApplyLineCap();
    void SetColor(float p0, float p1, float p2);
    void BeginText();
    void EndText();
    void SetLineWidth(float p0);
    void DrawText(ttu p0, string p1, float p2, FontStyle p3, swv p4, float p5, string p6);
    void DrawText(ttu p0, string p1, float p2, FontStyle p3, swv p4, string p5, string p6);
    void DrawImage(float p0, float p1, hrb p2, string p3);
}
