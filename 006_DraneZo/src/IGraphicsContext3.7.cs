/// <summary>
/// Graphics context that draws glyph runs at x and y with text and size, applies effects and clips,
/// and reports draw and cursor state.
/// </summary>
internal interface IGraphicsContext3	
{
	DrawState GetDrawState();
	void DrawGlyph(GlyphRun glyph, double x, double y, string text, double width, double height);
	void ApplyEffect(GraphicsEffect effect);
	void ApplyClip(IDimensionSource2 clip);
	CursorState GetCursor();

}
