/*
 * Gives a category, brush and font family, and tries to build a font from factories, an index and
 * a color space.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface ITextRenderer
{
Category2 GetCategory();
Brush2 GetBrush();
FontFamily2 GetFontFamily();
bool TryCreateFont(ICompressionFactory compression, IGraphicsFactory2 graphics, int index, IColorSpaceInfo colorSpace, out FontBase2 font);
}
