/*
 * Base for renderers that emit the 256 character codes of a font as drawn glyph outlines.
 * Initialize clears the cached widths and stores the font, and passes the width table to SetWidths
 * unless options are active. It then runs PrepareGlyphs, DrawGlyph for each named code, DrawGlyph
 * for the missing-glyph square, and CompleteGlyphs, except in three renderer subclasses.
 * FinishGlyphs runs last in all cases. Any exception thrown during drawing ends Initialize without
 * propagating.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

internal abstract class Type3GlyphRenderer : ContentNodeBase
{
	protected double[] widths;

	protected FontProgram currentFont;

	/// <summary>
	/// Numbers are formatted with one fixed culture, so the output does not depend on the current
	/// culture.
	/// </summary>
	private static readonly NumberFormatInfo NumberFormat = CultureInfo.CreateSpecificCulture(StringTable2.GetString(936661430)).NumberFormat;

	protected internal abstract void DrawGlyph(string glyphName, GraphicsPath path, GlyphMetrics metrics);

	protected internal abstract void SetWidths(double[] glyphWidths);

	protected internal abstract void FinishGlyphs();

	protected internal virtual void PrepareGlyphs()
	{
	}

	protected internal virtual void CompleteGlyphs()
	{
	}

	protected internal virtual double[] GetWidths()
	{
		// Widths are computed once and cached until the next Initialize clears them.
		if (widths == null)
		{
			widths = new double[256];
			double scale = currentFont.GetState().GetSize() / currentFont.GetState().GetFontFile().GetUnitsPerEm();
			// A WidthScaledRenderer keeps raw advance widths when the font has more than 2048
			// units per em.
			if (currentFont.GetState().GetFontFile().GetUnitsPerEm() > 2048 && this is WidthScaledRenderer)
			{
				scale = 1d;
			}
			for (int i = 0; i < widths.Length; i++)
			{
				GlyphMetrics metrics = currentFont.GetState().GetFontFile().GetGlyphs()[GetGlyphIndex(i)];
				// Codes with no metrics or no glyph name get the missing width.
				if (metrics != null && GetGlyphName(i) != null)
				{
					widths[i] = metrics.GetAdvanceWidth() * scale;
				}
				else
				{
					widths[i] = GetMissingWidth();
				}
			}
		}
		return widths;
	}

	protected internal virtual double GetWidth(int index)
	{
		return GetWidths()[index];
	}

	protected internal virtual GraphicsPath BuildGlyphPath(FontProgram font, int i)
	{
		GraphicsPath path = font.GetGlyphPath(GetGlyphIndex(i), 0f, 0f);
		// The scale is the font size divided by the negated vertical element of the font matrix,
		// and the transform also flips the y axis. With size 12 and element -12, the scale is 1.
		float scale = currentFont.GetState().GetSize() / -currentFont.GetMatrix().Elements[3];
		using (Matrix matrix = new Matrix(scale, 0f, 0f, -scale, 0f, 0f))
		{
			path.Transform(matrix);
		}
		return path;
	}

	protected internal virtual GlyphMetrics GetGlyphMetrics(int glyphIndex)
	{
		return currentFont.GetState().GetFontFile().GetGlyphs()[GetGlyphIndex(glyphIndex)];
	}

	public override void Initialize(FontProgram font, ICharFormatter format, string str)
	{
		widths = null;
		currentFont = font;
		base.Initialize(currentFont, format, str);
		if (GetState().GetOptions() == null || !GetState().GetOptions().IsActive())
		{
			SetWidths(GetWidths());
		}
		try
		{
			if (!(this is FontResourceWriter) && !(this is SymbolFontRenderer) && !(this is DingbatsFontRenderer))
			{
				PrepareGlyphs();
				for (int i = 0; i < 256; i++)
				{
					// The missing-glyph name is skipped here because it is drawn once, after the
					// loop.
					if (GetGlyphName(i) != null && !GetGlyphName(i).Equals(StringTable2.GetString(936697714)))
					{
						DrawGlyph(GetGlyphName(i), BuildGlyphPath(font, i), GetGlyphMetrics(i));
					}
				}
				DrawGlyph(StringTable2.GetString(936697714), CreateMissingGlyphPath(), null);
				CompleteGlyphs();
			}
			FinishGlyphs();
		}
		catch (Exception)
		{
		}
	}

	private GraphicsPath CreateMissingGlyphPath()
	{
		GraphicsPath graphicsPath = new GraphicsPath(FillMode.Winding);
		// The missing glyph is a 1000-unit square with a second square inset by 50 on each side.
		graphicsPath.AddRectangle(new RectangleF(0f, 0f, 1000f, 1000f));
		graphicsPath.AddRectangle(new RectangleF(50f, 50f, 900f, 900f));
		return graphicsPath;
	}

	protected internal static string FormatNumber(double num)
	{
		return num.ToString(StringTable2.GetString(936624170), NumberFormat);
	}
}
