/// <summary>
/// ydn subtype that draws shapes, text and images, plus a Flush call.
/// </summary>
internal interface IDrawingSink: ydn
{
	void DrawShape(cbh shape);
	void DrawText(dre text);
	void DrawImage(rni image);
	void Flush();
}
