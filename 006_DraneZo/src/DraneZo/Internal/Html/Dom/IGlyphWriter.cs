/*
 * Writes one glyph with its font, index, Page and ssn state, and exposes a conversion context.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IGlyphWriter
	{
		void WriteGlyph(aamz font, char glyph, int index, DraneZo.Page page, ssn state);

		IConversionContext GetConversionContext();
	}
}
