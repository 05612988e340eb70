/// <summary>
/// Drawing command set: transform calls, BeginText and EndText markers, leading, two text-showing
/// variants and image placement at float coordinates. The two text variants differ only in their
/// sixth parameter, a float in ShowText and a string in ShowTextWithSpacing.
/// </summary>
internal interface IDrawingCommands
{void Translate(float p0, float p1);
	void ResetTransform();
	void RotateAt(float p0, float p1, float p2);
	void BeginText();
	void EndText();
	void SetLeading(float p0);
	void ShowText(FontHandle p0, string p1, float p2, System.Drawing.FontStyle p3, Color2 p4, float p5, string p6);
	void ShowTextWithSpacing(FontHandle p0, string p1, float p2, System.Drawing.FontStyle p3, Color2 p4, string p5, string p6);
	void DrawImage(float p0, float p1, Image2 p2, string p3);
}
