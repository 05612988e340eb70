/// <summary>
/// Drawing command set that reads the paint and the fill, stroke and shadow colours as attribute
/// tables, sets paint with a kind, sets font families, and draws paths, lines and glyphs into a
/// batch collection.
/// </summary>
internal interface IDrawCommands2 {
	IDescriptor GetPaint();
	IAttributeTable GetFillColor();
	IAttributeTable GetStrokeColor();
	IAttributeTable GetShadowColor();
	void SetPaint(IDescriptor paint, PaintKind kind);
	void DrawPath(IBatchCollection batch, IPixelConverter converter);
	void DrawLines(IBatchCollection batch, double[] values);
	void SetFontFamilies(string[] families);
	void DrawGlyphs(IBatchCollection batch, IPathData[] paths);
}
