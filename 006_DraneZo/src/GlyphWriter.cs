/*
 * Writes a font dictionary, its glyph procedure table and one path object per glyph through
 * OutputWriter and WriterHelper, with every key taken from StringTable3. The procedure table and
 * each glyph object are named through GetFontPrefix and GetGlyphObjectName, and the font
 * dictionary and table refer to them by those names.
 */
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class GlyphWriter:GlyphSourceBase
{
	protected internal override string GetOperatorName()
	{
		return StringTable3.GetString(561434047);
	}
	protected internal override void WriteFontDictionary(OutputWriter writer)
	{
		OutputWriter resources;
		double minX;
		double minY;
		double maxX;
		double maxY;
		RectangleF bounds = GetFontBounds();
		minX = bounds.X;
		minY = bounds.Y;
		maxX = bounds.X + bounds.Width;
		maxY = bounds.Y + bounds.Height;
		// Y values go in max-then-min order: bounds at Y 10 with height 20 give the array minX,
		// 30, maxX, 10.
		writer.WriteEntry(StringTable3.GetString(561271607), new double[] {minX, maxY, maxX, minY});
		// Both scale values are 0.001f widened to double, and the second one is negated.
		writer.WriteEntry(StringTable3.GetString(561271720), new double[] {0.0010000000474974513, 0, 0, -0.0010000000474974513, 0, 0});
		writer.WriteEntry(StringTable3.GetString(561105225), WriterHelper.CreateReference(GetFontPrefix() + StringTable3.GetString(561105225)));
		resources = writer.BeginDictionary(StringTable3.GetString(561112791));
		resources.WriteEntry(StringTable3.GetString(561112936), new object[] {WriterHelper.CreateName(StringTable3.GetString(561051809))});
		writer.EndDictionary(resources);
	}
	protected internal override void WriteGlyphProcedures()
	{
		OutputWriter procedures = WriterHelper.BeginDictionary(GetFontPrefix() + StringTable3.GetString(561105225));
		// Only codes 0 to 255 for which the encoding returns a glyph name get an entry; the fixed
		// name after the loop is always added.
		for (int code = 0; code < 256; code++)
		{
			string glyphName = GetEncoding().GetGlyphName(code);
			if (glyphName != null)
			{
				procedures.WriteEntry(glyphName, WriterHelper.CreateReference(GetGlyphObjectName(glyphName)));
			}
		}
		procedures.WriteEntry(StringTable3.GetString(561434551), WriterHelper.CreateReference(GetGlyphObjectName(StringTable3.GetString(561434551))));
		WriterHelper.EndObject(procedures);
	}
	protected internal override void WritePathGlyph(string glyphName, GraphicsPath path, TextRenderOptions options)
	{
		PathWriter pathWriter = WriterHelper.BeginPath(GetGlyphObjectName(glyphName), new string[]
		{
			StringTable3.GetString(561112536),
			StringTable3.GetString(561112492)
		});
		RectangleF bounds = path.GetBounds();
		if (options == null)
		{
			ApplyDefaultOptions();
		}
		else
		{
			options.Apply();
		}
		// The first value, the advance, is the path's own width, and the second is fixed at 0.
		pathWriter.SetCharBounds(bounds.Width, 0.0, bounds.X, bounds.Y, bounds.X + bounds.Width, bounds.Y + bounds.Height);
		// When WritePath returns false, the path is ended without a fill.
		if (pathWriter.WritePath(path))
		{
			pathWriter.Fill();
		}
		else
		{
			pathWriter.EndPath();
		}
		WriterHelper.EndObject(pathWriter);
	}
}
