/// <summary>
/// Fluent builder where each method declared here returns an ITextBuilder, so path, text and
/// graphics-state calls can be chained. Path calls take double coordinates, with CurveTo taking
/// six. AddText has five overloads that vary by font flags, font name, formatting options and a
/// trailing double, and AddTextRun has the same shape as the font-name overload. The setters cover
/// line width, miter limit, flatness, leading, font, rendering mode and character spacing.
/// </summary>
internal interface ITextBuilder : IStyleContext2
{
	ITextBuilder Clone();
	ITextBuilder Reset();
	ITextBuilder MoveTo(double p0, double p1);
	ITextBuilder LineTo(double p0, double p1);
	ITextBuilder Close();
	ITextBuilder CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);
	ITextBuilder AddText(string p0, double p1, double p2, FontFlags p3);
	ITextBuilder AddText(string p0, double p1, double p2);
	ITextBuilder AddText(string p0, double p1, double p2, FontFlags p3, double p4);
	ITextBuilder AddTextRun(string p0, double p1, double p2, string p3, double p4);
	ITextBuilder AddText(string p0, double p1, double p2, string p3, double p4);
	ITextBuilder AddText(string p0, double p1, double p2, IFormattingOptions p3, double p4);
	ITextBuilder SetLineWidth(double p0);
	ITextBuilder SetMiterLimit(double p0);
	ITextBuilder SetFlatness(double p0);
	ITextBuilder SetLeading(double p0);
	ITextBuilder SetFont(string p0, double p1);
	ITextBuilder SetRenderingMode(DraneZo.Text.TextRenderingMode p0);
	ITextBuilder SetCharSpacing(double p0);
}
