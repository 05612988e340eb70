/*
 * Glyph drawing sink whose overloads draw a glyph by code or by Glyph object, with optional emit
 * context and metrics.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IDrawingSink
{
void DrawGlyph(IFontDescriptor font, uint code);
void DrawGlyph(IFontDescriptor font, uint code, EmitContext2 context);
void DrawGlyph(IFontDescriptor font, Glyph glyph);
void DrawGlyph(IFontDescriptor font, Glyph glyph, EmitContext2 context);
void DrawGlyph(IFontDescriptor font, Glyph glyph, GlyphMetrics metrics, EmitContext2 context);
/// <summary>
/// Outline variant of the full overload, taking the same arguments.
/// </summary>
void DrawGlyphOutline(IFontDescriptor font, Glyph glyph, GlyphMetrics metrics, EmitContext2 context);
}
