/// <summary>
/// Plain integer edges, width, height, ascent and descent, all set independently as fields.
/// </summary>
internal sealed class GlyphBox { public int Left; public int Top; public int Right; public int Bottom; public int Width; public int Height; public int Ascent; public int Descent; }
