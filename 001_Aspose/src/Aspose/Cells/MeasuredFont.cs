/*
 * Describes one font at one size for text layout. Vertical metrics and widths come from
 * FontMetrics found through FontCatalog, while a GDI+ Font is built only on request and then kept.
 * SetStyle changes the style bits, but neither the metrics nor an already cached Font are rebuilt.
 * A shared typographic StringFormat that counts trailing spaces is offered to callers.
 */
using System.Drawing;
using System.Drawing.Text;

namespace Aspose.Cells
{
	internal sealed class MeasuredFont
	{
		private string text = string.Empty;

		private float size;

		private FontStyle style;

		private Font font;

		private FontMetrics metrics;

		private readonly float lineHeight;

		private readonly float ascent;

		private readonly float descent;

		private readonly float midpoint;

		private static readonly StringFormat stringFormat;

		public MeasuredFont(string name, float size, FontStyle style)
		{
			this.style = style;
			this.size = size;
			metrics = FontCatalog.Instance().FindMetrics(name, style, false);
			text = name;
			// When the scaled maximum height is effectively zero, ascent, descent and midpoint
			// fall back to fixed shares of the line height: a line height of 20 gives 16, 4 and
			// 10.
			if (metrics.ScaleValue((float)metrics.GetMaxHeightScaled(), size) < float.Epsilon)
			{
				lineHeight = metrics.ComputeLineHeight(size);
				ascent = lineHeight * 0.8f;
				descent = lineHeight * 0.2f;
				midpoint = lineHeight * 0.5f;
			}
			else
			{
				lineHeight = metrics.ComputeLineHeight(size);
				ascent = metrics.ScaleValue((float)metrics.GetLeftBearing(), size);
				descent = metrics.ScaleValue((float)metrics.GetRightBearing(), size);
				midpoint = metrics.ScaleValue((float)metrics.GetDescent(), size);
			}
		}

		static MeasuredFont()
		{
			stringFormat = new StringFormat(StringFormat.GenericTypographic);
			// Counting trailing spaces makes a string ending in blanks measure wider than its
			// trimmed form.
			stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
		}

		public string GetText()
		{
			return text;
		}

		public string GetFamilyName()
		{
			return metrics.GetFontName();
		}

		public float GetSize()
		{
			return size;
		}

		public FontStyle GetStyle()
		{
			return style;
		}

		public void SetStyle(FontStyle value)
		{
			style = value;
		}

		public bool NeedsSyntheticBold()
		{
			// True when bold is requested but the metrics' own style flags lack bold.
			return (style & FontStyle.Bold) != 0 && (metrics.GetStyleFlags() & FontStyle.Bold) == 0;
		}

		public bool NeedsSyntheticItalic()
		{
			return (style & FontStyle.Italic) != 0 && (metrics.GetStyleFlags() & FontStyle.Italic) == 0;
		}

		public bool IsBold()
		{
			return (GetStyle() & FontStyle.Bold) != 0;
		}

		public bool IsItalic()
		{
			return (GetStyle() & FontStyle.Italic) != 0;
		}

		public bool IsStrikeout()
		{
			return (GetStyle() & FontStyle.Strikeout) != 0;
		}

		public bool IsUnderline()
		{
			return (GetStyle() & FontStyle.Underline) != 0;
		}

		public float GetLineHeight()
		{
			return lineHeight;
		}

		public float GetAscent()
		{
			return ascent;
		}

		public float GetDescent()
		{
			return descent;
		}

		public float GetMidpoint()
		{
			return midpoint;
		}

		public FontMetrics GetMetrics()
		{
			return metrics;
		}

		public Font GetFont()
		{
			return CreateFont(false);
		}

		internal Font CreateFont(bool keepUnderline)
		{
			FontStyle fontStyle = GetStyle();
			if (!keepUnderline)
			{
				// Underline is masked out unless asked for. This style only matters on the first
				// call, since the Font is cached and later calls return it whatever keepUnderline
				// is.
				fontStyle = GetStyle() & (FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout);
			}
			if (font == null)
			{
				try
				{
					// Tries the full style first, then Regular, Bold and Italic in turn,
					// swallowing each failure, since GDI+ throws for styles a family lacks.
					font = new Font(GetText(), size, fontStyle, GraphicsUnit.Point, 128, gdiVerticalFont: true);
				}
				catch
				{
				}
				if (font == null)
				{
					try
					{
						font = new Font(GetText(), size, FontStyle.Regular);
					}
					catch
					{
					}
				}
				if (font == null)
				{
					try
					{
						font = new Font(GetText(), size, FontStyle.Bold);
					}
					catch
					{
					}
				}
				if (font == null)
				{
					try
					{
						font = new Font(GetText(), size, FontStyle.Italic);
					}
					catch
					{
					}
				}
				string normalizedName = FontCatalog.Instance().NormalizeName(GetText());
				// The Font may come back with a family other than the one requested while the
				// catalog metrics match the request and hold font data. In that case the data is
				// loaded as a private collection, and a Font made from it replaces the first,
				// which is disposed.
				if (font != null && metrics != null && metrics.GetPen().HasData() && !FontCatalog.Instance().NormalizeName(font.Name).Equals(normalizedName) && metrics.GetFontName().Equals(normalizedName))
				{
					try
					{
						PrivateFontCollection collection = FontCatalog.Instance().LoadFontCollection(metrics.GetPen());
						bool found = false;
						// With several families the one whose normalized name matches is taken;
						// otherwise the first family is used.
						if (collection.Families.Length > 1)
						{
							FontFamily[] families = collection.Families;
							foreach (FontFamily fontFamily in families)
							{
								if (FontCatalog.Instance().NormalizeName(fontFamily.Name).Equals(normalizedName))
								{
									found = true;
									Font substituted = new Font(fontFamily, size, fontStyle, GraphicsUnit.Point, 128, gdiVerticalFont: true);
									font.Dispose();
									font = substituted;
									break;
								}
							}
						}
						if (!found && collection.Families.Length != 0)
						{
							Font substituted = new Font(collection.Families[0], size, fontStyle, GraphicsUnit.Point, 128, gdiVerticalFont: true);
							font.Dispose();
							font = substituted;
						}
					}
					catch
					{
					}
				}
				if (font == null)
				{
					// As a last resort, a family name from the string table is used with the full
					// style, underline included. This call has no try, so its exception reaches
					// the caller.
					font = new Font(StringTable.Get(-301358822), size, GetStyle());
				}
			}
			return font;
		}

		public static SizeF MeasureTextSize(string value, MeasuredFont measuredFont)
		{
			// Both measurements share the scaled maximum height; they differ only in width,
			// MeasureAdvance here against MeasureString below.
			float height = measuredFont.GetMetrics().ScaleValue((float)measuredFont.GetMetrics().GetMaxHeightScaled(), measuredFont.size);
			return new SizeF(measuredFont.GetMetrics().MeasureAdvance(value, measuredFont.size), height);
		}

		public static SizeF MeasureTextWidth(string value, MeasuredFont measuredFont)
		{
			float height = measuredFont.GetMetrics().ScaleValue((float)measuredFont.GetMetrics().GetMaxHeightScaled(), measuredFont.size);
			return new SizeF(measuredFont.GetMetrics().MeasureString(value, measuredFont.size), height);
		}

		public static MeasuredFont Create(string name, float size, FontStyle style)
		{
			return FontCatalog.Instance().GetMeasuredFont(name, size, style);
		}

		/// <summary>
		/// Example: bold true and italic false give FontStyle.Bold before the catalog lookup.
		/// </summary>
		public static MeasuredFont CreateWithFlags(string name, float size, bool bold, bool italic)
		{
			FontStyle fontStyle = FontStyle.Regular;
			if (bold)
			{
				fontStyle |= FontStyle.Bold;
			}
			if (italic)
			{
				fontStyle |= FontStyle.Italic;
			}
			return Create(name, size, fontStyle);
		}

		public static StringFormat GetStringFormat()
		{
			return stringFormat;
		}
	}
}
