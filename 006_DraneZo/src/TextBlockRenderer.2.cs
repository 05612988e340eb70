/*
 * Lays text nodes out as drawable elements and keeps a running pen position (currentX, currentY)
 * across calls, so consecutive runs sit one after another. Style comes from ParseElementStyle, run
 * first on the parent node and then on the node itself into the same object, so the node's own
 * attributes override the parent's. Text in a font that has a glyph cache is drawn one glyph at a
 * time: RenderText and RenderGlyph build synthetic nodes and pass them back to the shared
 * renderer. Other text becomes one TextElement from CreateTextElement. Font names are matched
 * against installed families, then embedded bytes, then font parts of the font source, which can
 * add to embeddedFonts. ResetPositions or RenderLabel place the pen, and RenderElement,
 * RenderLabel and RenderText move it forward by the measured width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Foundation.UriResolver;
using Aspose.Foundation.UriResolver.RequestResponses;

internal sealed class TextBlockRenderer
{
	/// <summary>
	/// Reads the horizontal offset that RenderMappedGlyph adds to each mapped glyph and grows after
	/// each one.
	/// </summary>
	public float GetBaseX()
	{
		return this.baseX;
	}

	/// <summary>
	/// Sets the mapped-glyph offset, so a caller can restart a sequence of mapped glyphs at a new
	/// origin.
	/// </summary>
	public void SetBaseX(float a)
	{
		this.baseX = a;
	}

	/// <summary>
	/// Returns the dictionary instance itself, so entries a caller adds are seen by
	/// RenderMappedGlyph when it translates glyph names into KerningPairs keys.
	/// </summary>
	public Dictionary<string, string> GetFontAliases()
	{
		return this.fontAliases;
	}

	/// <summary>
	/// Renders one text node into b and advances currentX by the width of the text, picking
	/// glyph-cache, per-character or single TextElement rendering by font and attributes.
	/// </summary>
	internal void RenderElement(ElementNode7 a, GroupElement2 b, SizeF c)
	{
		try
		{
			// The second call mutates the style returned by the first, so the node's attributes
			// land on top of the parent's values.
			ElementStyle2 style = this.ParseElementStyle(a.eggi, null, c);
			style = this.ParseElementStyle(a, style, c);
			// Alignment shifts currentX before x is captured below, so the anchor offset applies
			// to this run.
			this.ApplyTextAlignment(a, style);
			// Fonts listed in CharacterMapBase.atyq are drawn from one of three built-in glyph
			// maps, but only when the node carries this attribute.
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844994412)) && CharacterMapBase.atyq.Contains(style.elnf))
			{
				// The cache is built once per font name and reused by later nodes in the same
				// font.
				if (!this.glyphCaches.ContainsKey(style.elnf))
				{
					GlyphCache glyphCache = new GlyphCache();
					GlyphMetricsTable metricsTable = new GlyphMetricsTable();
					Dictionary<string, Glyph3> dictionary = new Dictionary<string, Glyph3>();
					if (style.elnf == StringTable5.Lookup(-844734844))
					{
						dictionary = metricsTable.BuildMediumGlyphMap();
					}
					else if (style.elnf == StringTable5.Lookup(-845029078))
					{
						dictionary = metricsTable.BuildSmallGlyphMap();
					}
					else
					{
						// A listed font that matches none of the three maps returns here with
						// nothing drawn, no cache stored and the pen not moved.
						if (!(style.elnf == StringTable5.Lookup(-844373556)))
						{
							return;
						}
						dictionary = metricsTable.BuildLargeGlyphMap();
					}
					glyphCache.FontName = style.elnf;
					// Style holds the map's atyt value as text; RenderText divides the font size
					// by it to get each glyph's scale.
					glyphCache.Style = metricsTable.atyt.ToString();
					foreach (KeyValuePair<string, Glyph3> keyValuePair in dictionary)
					{
						// Keeps the first width seen for a key, so a duplicate key in the map is
						// skipped.
						if (!glyphCache.GlyphWidths.ContainsKey(keyValuePair.Key.ToString()))
						{
							glyphCache.GlyphWidths.Add(keyValuePair.Key.ToString(), keyValuePair.Value.gqgc);
						}
					}
					this.glyphCaches.Add(style.elnf, glyphCache);
				}
				this.RenderText(a, b, c, style.elnf, style, this.currentX, this.currentY);
				return;
			}
			// Otherwise a node whose font list (split on the separator) names a cached font is
			// drawn glyph by glyph from that cache; when several match, the first cache in
			// dictionary order wins.
			foreach (KeyValuePair<string, GlyphCache> keyValuePair2 in this.glyphCaches)
			{
				string text = keyValuePair2.Key.ToString();
				if (a.eggj.ContainsKey(StringTable5.Lookup(-844736801)))
				{
					List<string> list = new List<string>(a.eggj[StringTable5.Lookup(-844736801)].ToString().Split(new string[]
					{
						StringTable5.Lookup(-844753871)
					}, StringSplitOptions.RemoveEmptyEntries));
					if (list.Contains(text))
					{
						this.RenderText(a, b, c, text, style, this.currentX, this.currentY);
						return;
					}
				}
			}
			string text2 = a.eggq.Trim();
			float x = this.currentX;
			float y = this.currentY;
			// Fill colour is read from the parent first and then the node, so the node's value
			// wins when both exist.
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844722672)))
			{
				style.elno = this.renderer.GetStyleApplier().ggkj(a.eggi.eggj[StringTable5.Lookup(-844722672)].ToString());
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844722672)))
			{
				style.elno = this.renderer.GetStyleApplier().ggkj(a.eggj[StringTable5.Lookup(-844722672)].ToString());
			}
			// For this parent attribute value the text is upper-cased and the size divided by 1.3,
			// e.g. 13 becomes 10; Math.Abs keeps the size from going negative.
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844736884)) && a.eggi.eggj[StringTable5.Lookup(-844736884)].ToString().Equals(StringTable5.Lookup(-844725625)))
			{
				text2 = text2.ToUpper();
				style.elni = Math.Abs((float)style.elni / 1.3f);
			}
			// The parent's length only ever widens the run: it becomes the target width only when
			// larger than the natural width, and CreateTextElement then spreads the extra over the
			// gaps.
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844919783)))
			{
				float num = this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844919783)].ToString(), StringTable5.Lookup(-844919783), a);
				float num2 = TextBlockRenderer.MeasureTextWidth(text2, style);
				if (num > num2)
				{
					style.elnl = num;
				}
			}
			// Fonts in spacedFontNames go to RenderSpacedText, which places each character itself
			// and returns without advancing currentX.
			foreach (string text3 in this.spacedFontNames)
			{
				if (style.elnf == text3)
				{
					this.RenderSpacedText(a, b, text2, x, y, style, c);
					return;
				}
			}
			TextElement textElement = this.CreateTextElement(style, text2, x, y);
			// Resets the element's matrix to identity before appending the node's transform, or,
			// when the node has none, the one from the related node.
			textElement.cifu(new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f));
			string text4 = string.Empty;
			a.eggj.TryGetValue(StringTable5.Lookup(-844755432), out text4);
			if (string.IsNullOrEmpty(text4))
			{
				a.__n0381571341fd1b84c8c08ce7().eggj.TryGetValue(StringTable5.Lookup(-844755432), out text4);
			}
			if (!string.IsNullOrEmpty(text4))
			{
				TransformMatrix2 value2 = MatrixConverter.barr(this.transformer.BuildMatrix(text4, c));
				textElement.__n62113db0f464700548065f01().ceyc(value2, MatrixOrder.Append);
			}
			b.__n0e5adb02bc38ca699b6bf8d1(textElement);
			// The advance is measured with a Regular font, so bold or italic runs move the pen by
			// the regular width.
			this.currentX += TextBlockRenderer.MeasureTextWidth(text2, style);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Draws the text of a one glyph at a time from cache d, starting at (f, g); a local x and
	/// currentX both move by each character's advance, and a decoration bar is added afterwards
	/// when any decoration flag is set.
	/// </summary>
	internal void RenderText(ElementNode7 a, GroupElement2 b, SizeF c, string d, ElementStyle2 e, float f, float g)
	{
		string text = a.eggq.Trim();
		float num = f;
		float num2 = g;
		float num3 = num;
		// Throws when d has no cache, so callers must register it first; all shown callers check
		// or add the cache beforehand.
		GlyphCache glyphCache = this.glyphCaches[d];
		string text2 = text;
		int i = 0;
		while (i < text2.Length)
		{
			char c2 = text2[i];
			float num4 = e.elni;
			// Spaces advance by half the font size without measuring; other characters use the
			// rendered ink width from MeasureCharWidth.
			if (c2 != ' ')
			{
				num4 = this.MeasureCharWidth(c2, e);
			}
			else
			{
				num4 = (float)e.elni / 2f;
			}
			float num5 = 1f;
			// The glyph scale is font size divided by the cache's Style units; e.g. size 12 with
			// Style "1000" gives 0.012. With no Style the scale stays 1.
			if (!string.IsNullOrEmpty(glyphCache.Style))
			{
				num5 = (float)e.elni / (float)Convert.ToDecimal(glyphCache.Style);
			}
			// Characters with no entry use the glyph under the fallback key, which LoadFontEntries
			// stores; if that key is absent too, the lookup throws.
			if (glyphCache.GlyphWidths.ContainsKey(c2.ToString()))
			{
				this.RenderGlyph(a, glyphCache.GlyphWidths[c2.ToString()].ToString(), num5, num, num2, b, c, true);
			}
			else
			{
				this.RenderGlyph(a, glyphCache.GlyphWidths[StringTable5.Lookup(-844784950)].ToString(), num5, num, num2, b, c, true);
			}
			num += num4;
			this.currentX += num4;
			i++;
		}
		// Builds one synthetic node for the decoration bar; when more than one flag is set, only
		// the first in the order elnp, elnq, elnr picks the vertical position.
		if (e.elnp || e.elnq || e.elnr)
		{
			ElementNode7 tag = new ElementNode7(StringTable5.Lookup(-844991376), new Dictionary<string, string>(), null);
			tag.eggj.Add(StringTable5.Lookup(-844994138), StringTable5.Lookup(-844747028));
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844722672)))
			{
				tag.eggj.Add(StringTable5.Lookup(-844722672), a.eggj[StringTable5.Lookup(-844722672)].ToString());
			}
			else
			{
				// With no colour on the node, the bar gets the fixed lookup value used elsewhere
				// to mean no colour.
				tag.eggj.Add(StringTable5.Lookup(-844722672), StringTable5.Lookup(-844747028));
			}
			tag.eggj.Add(StringTable5.Lookup(-844726322), num3.ToString());
			if (e.elnp)
			{
				// The vertical positions are offsets from g by the size: for size 20 and g 100
				// they are 102, 84 and about 93.3.
				tag.eggj.Add(StringTable5.Lookup(-844726311), (g + (float)e.elni / 10f).ToString());
			}
			else if (e.elnq)
			{
				tag.eggj.Add(StringTable5.Lookup(-844726311), (g - (float)e.elni * 0.8f).ToString());
			}
			else if (e.elnr)
			{
				tag.eggj.Add(StringTable5.Lookup(-844726311), (g - (float)e.elni / 3f).ToString());
			}
			// The width is currentX minus the start f, which equals the run's total advance when
			// the caller passed currentX as f, as every shown caller does.
			tag.eggj.Add(StringTable5.Lookup(-844738425), (this.currentX - f).ToString());
			// Bar thickness is a fourteenth of the font size, e.g. 1 for size 14.
			tag.eggj.Add(StringTable5.Lookup(-844736841), ((float)e.elni / 14f).ToString());
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844755432)))
			{
				tag.eggj.Add(StringTable5.Lookup(-844755432), a.eggj[StringTable5.Lookup(-844755432)].ToString());
			}
			this.renderer.RenderPolygon(tag, b, c, true);
		}
	}

	/// <summary>
	/// Builds one TextElement for b at (c, d) with bold and italic from the style, and adds
	/// per-character advances when a target width or extra letter spacing is set.
	/// </summary>
	private TextElement CreateTextElement(ElementStyle2 a, string b, float c, float d)
	{
		FontStyle fontStyle = FontStyle.Regular;
		if (a.elnj)
		{
			fontStyle |= FontStyle.Italic;
		}
		if (a.elnk)
		{
			fontStyle |= FontStyle.Bold;
		}
		StyledFont font;
		// Font bytes stored by ResolveFontName take precedence over system fonts for the same
		// name.
		if (this.embeddedFonts.ContainsKey(a.elnf))
		{
			StreamSource fontSource = new ByteArraySource(this.embeddedFonts[a.elnf]);
			FontParser parser = new FontParser();
			StyledFont parsedFont = new StyledFont(a.elni, fontStyle, parser.aqpy(fontSource, a.elnf));
			font = parsedFont;
		}
		else
		{
			font = TextBlockRenderer.CreateFont(a, fontStyle);
		}
		SizeF sizeF = font.MeasureSize(b);
		// elnt falls back to 0.5 when the style never set it.
		TextElement textElement = new TextElement(font, ArgbColorMapper.FromColor(a.elno), ArgbColorMapper.FromColor(a.elnn), a.elnt.HasValue ? a.elnt.Value : 0.5f, new PointF(c, d), b, sizeF, 0f);
		// A target width (elnl) takes precedence over extra spacing (elnm); both need at least two
		// characters, since the difference is spread over Length - 1 gaps.
		if (!a.elnl.Equals(0f) && b.Length > 1)
		{
			float width = font.MeasureSize(b).Width;
			if (!a.elnl.Equals(width))
			{
				// Example: natural width 100, target 130, 4 characters gives num -10, so each
				// advance grows by 10 and the last character starts 30 further right, spreading
				// the 30 over the three gaps.
				float num = (width - a.elnl) / (float)(b.Length - 1);
				MeshData.MeshBuilder builder = new MeshData.MeshBuilder();
				foreach (char c2 in b)
				{
					float width2 = font.Font().cryz(c2, font.Size());
					builder.Add((MeshData.IndexTriple)null, width2 - num, 0f, 0f);
				}
				textElement.cige(builder.Build());
			}
		}
		else if (!a.elnm.Equals(0f) && b.Length > 1)
		{
			MeshData.MeshBuilder builder2 = new MeshData.MeshBuilder();
			foreach (char c3 in b)
			{
				float width3 = font.Font().cryz(c3, font.Size());
				builder2.Add((MeshData.IndexTriple)null, width3 + a.elnm, 0f, 0f);
			}
			textElement.cige(builder2.Build());
		}
		return textElement;
	}

	private static StyledFont CreateFont(ElementStyle2 a, FontStyle b)
	{
		return FontFactory.GetDefault().CreateFont(a.elnf, a.elni, b);
	}

	/// <summary>
	/// Renders a positioned text node: the pen is set from the parent's absolute coordinates,
	/// shifted by its relative offsets, aligned, and then the text is drawn and the pen advanced.
	/// </summary>
	internal void RenderLabel(ElementNode7 a, GroupElement2 b, SizeF c)
	{
		try
		{
			ElementStyle2 style = this.ParseElementStyle(a.eggi, null, c);
			style = this.ParseElementStyle(a, style, c);
			string text = a.eggq.Trim();
			// An absent absolute coordinate keeps the pen where the previous run left it; relative
			// offsets add to whichever value is current.
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844726322)))
			{
				this.currentX = this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844726322)].ToString(), StringTable5.Lookup(-844726322), a);
			}
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844993995)))
			{
				this.currentX += this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844993995)].ToString(), StringTable5.Lookup(-844993995), a);
			}
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844726311)))
			{
				this.currentY = this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844726311)].ToString(), StringTable5.Lookup(-844726311), a);
			}
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844993988)))
			{
				this.currentY += this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844993988)].ToString(), StringTable5.Lookup(-844993988), a);
			}
			this.ApplyTextAlignment(a, style);
			float x = this.currentX;
			float y = this.currentY;
			// Same glyph-cache lookup as RenderElement: the first cached font named in the node's
			// font list draws the text glyph by glyph.
			foreach (KeyValuePair<string, GlyphCache> keyValuePair in this.glyphCaches)
			{
				string text2 = keyValuePair.Key.ToString();
				if (a.eggj.ContainsKey(StringTable5.Lookup(-844736801)))
				{
					List<string> list = new List<string>(a.eggj[StringTable5.Lookup(-844736801)].ToString().Split(new string[]
					{
						StringTable5.Lookup(-844753871)
					}, StringSplitOptions.RemoveEmptyEntries));
					if (list.Contains(text2))
					{
						this.RenderText(a, b, c, text2, style, this.currentX, this.currentY);
						return;
					}
				}
			}
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844736884)) && a.eggi.eggj[StringTable5.Lookup(-844736884)].ToString().Equals(StringTable5.Lookup(-844725625)))
			{
				text = text.ToUpper();
				style.elni = Math.Abs((float)style.elni / 1.3f);
			}
			// Unlike RenderElement, the parent's length is always the target width, so text can be
			// squeezed as well as stretched.
			if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844919783)))
			{
				style.elnl = this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844919783)].ToString(), StringTable5.Lookup(-844919783), a);
			}
			TextElement textElement = this.CreateTextElement(style, text, x, y);
			// A transform on the related node wraps the text in its own group and the transform is
			// set on that group, not on the text element.
			if (a.__n0381571341fd1b84c8c08ce7().eggj.ContainsKey(StringTable5.Lookup(-844755432)))
			{
				GroupElement2 group = new GroupElement2();
				group.__n0e5adb02bc38ca699b6bf8d1(textElement);
				group.__nc363e933b88a7a69dd0ba03f(MatrixConverter.barr(this.transformer.BuildMatrix(a.__n0381571341fd1b84c8c08ce7().eggj[StringTable5.Lookup(-844755432)].ToString(), c)));
				b.__n0e5adb02bc38ca699b6bf8d1(group);
			}
			else
			{
				b.__n0e5adb02bc38ca699b6bf8d1(textElement);
			}
			this.currentX += TextBlockRenderer.MeasureTextWidth(text, style);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Shifts currentX left by the full width or half the width of the trimmed text, depending on
	/// the parent's anchor value; e.g. width 60 at x 200 gives 170 or 140. Any other value, or no
	/// attribute, leaves the pen alone.
	/// </summary>
	private void ApplyTextAlignment(ElementNode7 a, ElementStyle2 b)
	{
		if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844951961)))
		{
			if (a.eggi.eggj[StringTable5.Lookup(-844951961)].ToString() == StringTable5.Lookup(-844704514))
			{
				float num = TextBlockRenderer.MeasureTextWidth(a.eggq.Trim(), b);
				this.currentX -= num / 2f;
			}
			if (a.eggi.eggj[StringTable5.Lookup(-844951961)].ToString() == StringTable5.Lookup(-844711993))
			{
				float num2 = TextBlockRenderer.MeasureTextWidth(a.eggq.Trim(), b);
				this.currentX -= num2;
			}
		}
	}

	/// <summary>
	/// Width of a in the style's family and size, always with a Regular font; a null font falls
	/// back to a fixed family, and any exception gives 0, so alignment and advances become no-ops.
	/// </summary>
	private static float MeasureTextWidth(string a, ElementStyle2 b)
	{
		try
		{
			StyledFont font = TextBlockRenderer.CreateFont(b, FontStyle.Regular);
			if (font == null)
			{
				font = FontFactory.GetDefault().CreateFont(StringTable5.Lookup(-844734844), b.elni, FontStyle.Regular);
			}
			SizeF sizeF = font.MeasureSize(a);
			return sizeF.Width;
		}
		catch (Exception)
		{
		}
		return 0f;
	}

	/// <summary>
	/// Switches the style's family to a fixed font name, builds that font's cache once from
	/// FontResource, then draws the text glyph by glyph; the style object d is changed for the
	/// caller too.
	/// </summary>
	private void RenderUnrecognized(ElementNode7 a, GroupElement2 b, SizeF c, ElementStyle2 d, float e, float f)
	{
		string text = StringTable5.Lookup(-844373537);
		d.elnf = text;
		if (!this.glyphCaches.ContainsKey(text))
		{
			GlyphCache glyphCache = new GlyphCache();
			FontResource fontResource = new FontResource();
			glyphCache.FontName = text;
			glyphCache.Style = fontResource.atyt.ToString();
			foreach (KeyValuePair<string, Glyph3> keyValuePair in fontResource.atyr)
			{
				if (keyValuePair.Value != null)
				{
					Glyph3 glyph = keyValuePair.Value;
					if (!glyphCache.GlyphWidths.ContainsKey(glyph.gqfy))
					{
						// Keys come from each glyph's gqfy rather than the dictionary key; null
						// glyphs and repeated keys are skipped.
						glyphCache.GlyphWidths.Add(glyph.gqfy, glyph.gqgc);
					}
				}
			}
			this.glyphCaches.Add(glyphCache.FontName, glyphCache);
		}
		this.RenderText(a, b, c, text, d, e, f);
	}

	/// <summary>
	/// Places the pen from node a: each axis takes its absolute coordinate or 0 when absent, plus
	/// its relative offset when present, converted against the viewport size b.
	/// </summary>
	internal void ResetPositions(ElementNode7 a, SizeF b)
	{
		if (a.eggj.ContainsKey(StringTable5.Lookup(-844726322)))
		{
			this.currentX = this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844726322)].ToString(), StringTable5.Lookup(-844726322), a, b, false);
		}
		else
		{
			this.currentX = 0f;
		}
		if (a.eggj.ContainsKey(StringTable5.Lookup(-844993995)))
		{
			this.currentX += this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844993995)].ToString(), StringTable5.Lookup(-844993995), a, b, false);
		}
		if (a.eggj.ContainsKey(StringTable5.Lookup(-844726311)))
		{
			this.currentY = this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844726311)].ToString(), StringTable5.Lookup(-844726311), a, b, false);
		}
		else
		{
			this.currentY = 0f;
		}
		if (a.eggj.ContainsKey(StringTable5.Lookup(-844993988)))
		{
			this.currentY += this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844993988)].ToString(), StringTable5.Lookup(-844993988), a, b, false);
		}
	}

	/// <summary>
	/// Measures a character by drawing it black on a white square bitmap twice the font size wide
	/// and returning the index of the rightmost column that holds any non-white pixel.
	/// </summary>
	private float MeasureCharWidth(char a, ElementStyle2 b)
	{
		float result;
		try
		{
			if (a == ' ')
			{
				// Spaces are not drawn and count as the full font size; RenderText uses half the
				// size for spaces and does not call this for them.
				result = b.elni;
			}
			else
			{
				float num = (float)b.elni * 2f;
				float num2 = num;
				float num3 = num2;
				// Example: size 10 gives a 20 by 20 bitmap and an 8-point font; ink ending in
				// column 6 returns 6. A size below 1 makes a zero-size bitmap, whose constructor
				// throws, so the result is 0.
				RectangleF rect = new RectangleF(0f, 0f, num2, num3);
				using Bitmap bitmap = new Bitmap((int)Math.Truncate(num2), (int)Math.Truncate(num3), PixelFormat.Format24bppRgb);
				using Graphics graphics = Graphics.FromImage(bitmap);
				using Font font = new Font(b.elnf, (float)b.elni * TextBlockRenderer.FontScale);
				graphics.FillRectangle(Brushes.White, rect);
				graphics.DrawString(a.ToString(), font, Brushes.Black, new PointF(0f, 0f));
				graphics.DrawImageUnscaled(bitmap, 0, 0);
				int num4 = (int)Math.Truncate((double)(num2 - 1f));
				// Columns are scanned right to left and each column bottom to top, so the first
				// non-white pixel found is in the rightmost inked column.
				while (num4 >= 0)
				{
					for (int i = (int)Math.Truncate((double)(num3 - 1f)); i >= 0; i--)
					{
						Color pixel = bitmap.GetPixel(num4, i);
						if (pixel.R < byte.MaxValue || pixel.G < byte.MaxValue || pixel.B < byte.MaxValue)
						{
							return (float)num4;
						}
					}
					num4--;
				}
				// A character that leaves no ink returns the full bitmap width.
				result = num2;
			}
		}
		catch (Exception)
		{
			result = 0f;
		}
		return result;
	}

	/// <summary>
	/// Wraps one glyph's data in a synthetic node and sends it to the shared renderer; the node's
	/// transform places the glyph at (d, e) and scales it by c.
	/// </summary>
	private void RenderGlyph(ElementNode7 a, string b, float c, float d, float e, GroupElement2 f, SizeF g, bool h)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable5.Lookup(-844883714), b);
		string text = string.Empty;
		if (a.eggj.ContainsKey(StringTable5.Lookup(-844755432)))
		{
			text += a.eggj[StringTable5.Lookup(-844755432)];
		}
		// Coordinates and scale are formatted with the invariant culture so the decimal separator
		// stays a dot whatever the current locale.
		text = string.Concat(new string[]
		{
			text,
			StringTable5.Lookup(-844373996),
			Convert.ToString(d, CultureInfo.InvariantCulture),
			StringTable5.Lookup(-844753871),
			Convert.ToString(e, CultureInfo.InvariantCulture),
			StringTable5.Lookup(-844758521)
		});
		if (a.eggj.ContainsKey(StringTable5.Lookup(-844994412)))
		{
			text = text + StringTable5.Lookup(-844373523) + a.eggj[StringTable5.Lookup(-844994412)].ToString() + StringTable5.Lookup(-844758521);
		}
		text = text + StringTable5.Lookup(-844373506) + Convert.ToString(c, CultureInfo.InvariantCulture) + StringTable5.Lookup(-844753871);
		// When h is true a fragment goes in before the second copy of c, so the two axes are not
		// given the same text.
		if (h)
		{
			text += StringTable5.Lookup(-844748075);
		}
		text = text + Convert.ToString(c, CultureInfo.InvariantCulture) + StringTable5.Lookup(-844758521);
		// A length on the parent is negated and appended as one more transform fragment after the
		// scale.
		if (a.eggi.eggj.ContainsKey(StringTable5.Lookup(-844675711)))
		{
			float num = this.lengthConverter.ConvertLength(a.eggi.eggj[StringTable5.Lookup(-844675711)].ToString(), string.Empty, a);
			string text2 = StringTable5.Lookup(-844373523) + Convert.ToString(num * -1f, CultureInfo.InvariantCulture) + StringTable5.Lookup(-844758521);
			text += text2;
		}
		dictionary.Add(StringTable5.Lookup(-844755432), text);
		// Copies the node's other attributes, trimmed, without overwriting the glyph data or the
		// transform already set and without copying the excluded key.
		foreach (KeyValuePair<string, string> keyValuePair in a.eggj)
		{
			if (!dictionary.ContainsKey(keyValuePair.Key.ToString()) && keyValuePair.Key.ToString() != StringTable5.Lookup(-844994412))
			{
				dictionary.Add(keyValuePair.Key.ToString().Trim(), keyValuePair.Value.ToString().Trim());
			}
		}
		ElementNode7 element = new ElementNode7(StringTable5.Lookup(-844994159), new Dictionary<string, string>(dictionary), null);
		this.renderer.RenderElement(element, f, g);
	}

	/// <summary>
	/// Draws one named glyph from a cached font: the name is mapped through fontAliases into the
	/// cache's KerningPairs, drawn at the related node's position plus baseX, and baseX then grows
	/// by 0.7 times the font size.
	/// </summary>
	internal void RenderMappedGlyph(ElementNode7 a, GroupElement2 b, SizeF c)
	{
		try
		{
			string text = string.Empty;
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844736801)))
			{
				text = a.eggj[StringTable5.Lookup(-844736801)].ToString();
			}
			if (this.glyphCaches.ContainsKey(text))
			{
				GlyphCache glyphCache = this.glyphCaches[text];
				string text2 = a.eggj[StringTable5.Lookup(-844916108)].ToString();
				// Drops the first character of the glyph name when it starts with the prefix.
				if (text2.StartsWith(StringTable5.Lookup(-844751025)))
				{
					string text3 = text2.Remove(0, 1);
					text2 = text3;
				}
				// A name with no alias draws nothing and leaves baseX unchanged.
				if (this.fontAliases.ContainsKey(text2))
				{
					// Size defaults to defaultFontSize, and position to (0, 0), when the related
					// node lacks them.
					float num = this.defaultFontSize;
					float num2 = 0f;
					float num3 = 0f;
					if (a.__n0381571341fd1b84c8c08ce7().eggj.ContainsKey(StringTable5.Lookup(-844726322)))
					{
						num2 = this.lengthConverter.ConvertLength(a.__n0381571341fd1b84c8c08ce7().eggj[StringTable5.Lookup(-844726322)].ToString(), StringTable5.Lookup(-844726322), a);
					}
					if (a.__n0381571341fd1b84c8c08ce7().eggj.ContainsKey(StringTable5.Lookup(-844726311)))
					{
						num3 = this.lengthConverter.ConvertLength(a.__n0381571341fd1b84c8c08ce7().eggj[StringTable5.Lookup(-844726311)].ToString(), StringTable5.Lookup(-844726311), a);
					}
					if (a.__n0381571341fd1b84c8c08ce7().eggj.ContainsKey(StringTable5.Lookup(-844736787)))
					{
						num = this.lengthConverter.ConvertLength(a.__n0381571341fd1b84c8c08ce7().eggj[StringTable5.Lookup(-844736787)].ToString(), StringTable5.Lookup(-844736787), a);
					}
					// Example: size 20 with cache Style "1000" scales the glyph by 0.02, and baseX
					// then grows by 14.
					float num4 = num / (float)Convert.ToDecimal(glyphCache.Style);
					string text4 = glyphCache.KerningPairs[this.fontAliases[text2].ToString()].ToString();
					this.RenderGlyph(a, text4, num4, num2 + this.baseX, num3, b, c, true);
					this.baseX += num * 0.7f;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Draws each character of c as its own synthetic child of a, placing it at d plus the sum of
	/// the earlier characters' measured widths and at e; currentX is not changed.
	/// </summary>
	internal void RenderSpacedText(ElementNode7 a, GroupElement2 b, string c, float d, float e, ElementStyle2 f, SizeF g)
	{
		GlyphMetricsTable metricsTable = new GlyphMetricsTable();
		metricsTable.BuildMediumGlyphMap();
		float num = 0f;
		foreach (char key in c)
		{
			ElementNode7 tag = new ElementNode7(StringTable5.Lookup(-844994159), new Dictionary<string, string>(), a);
			// Characters missing from the map get no glyph data attribute but still get a node and
			// an advance.
			if (metricsTable.atyr.ContainsKey(key.ToString()))
			{
				tag.eggj.Add(StringTable5.Lookup(-844883714), metricsTable.atyr[key.ToString()].gqgc);
			}
			string text = StringTable5.Lookup(-844373632) + 0.01f.ToString(CultureInfo.InvariantCulture) + StringTable5.Lookup(-844373613);
			text += StringTable5.Lookup(-844373593);
			string text2 = text;
			string[] array = new string[]
			{
				text2,
				StringTable5.Lookup(-844373996),
				(d + num).ToString(CultureInfo.InvariantCulture),
				StringTable5.Lookup(-844753871),
				e.ToString(CultureInfo.InvariantCulture),
				StringTable5.Lookup(-844758521)
			};
			text = string.Concat(array);
			tag.eggj.Add(StringTable5.Lookup(-844755432), text);
			this.renderer.RenderElement(tag, b, g);
			// Advances by the rendered ink width from MeasureCharWidth, which is the full font
			// size for a space.
			num += this.MeasureCharWidth(key, f);
		}
	}

	/// <summary>
	/// Fills b, or a new style when b is null, from a's attributes; each attribute that is present
	/// overrides the value in b, and the shorthand attribute is read last, so its parts win.
	/// </summary>
	internal ElementStyle2 ParseElementStyle(ElementNode7 a, ElementStyle2 b, SizeF c)
	{
		try
		{
			if (b == null)
			{
				b = new ElementStyle2();
			}
			bool flag = false;
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844747323)))
			{
				string text = TextBlockRenderer.CleanFontName(a.eggj[StringTable5.Lookup(-844747323)].ToString(), true);
				string[] array = text.Split(new string[]
				{
					StringTable5.Lookup(-844749501)
				}, StringSplitOptions.RemoveEmptyEntries);
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844725610)) && a.eggj[StringTable5.Lookup(-844725610)].ToString().Equals(StringTable5.Lookup(-844714816)))
			{
				b.elng = true;
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844725610)) && a.eggj[StringTable5.Lookup(-844725610)].ToString().Equals(StringTable5.Lookup(-844714791)))
			{
				b.elnh = true;
			}
			// When the node has no font attribute, elnf is reset to a fixed name, so a family from
			// the previous call on the parent does not survive.
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844736801)) && !flag)
			{
				b.elnf = this.ResolveFontName(a.eggj[StringTable5.Lookup(-844736801)].ToString().Trim(new char[]
				{
					'\''
				}));
			}
			else if (!flag)
			{
				b.elnf = StringTable5.Lookup(-844714213);
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844736787)))
			{
				b.elni = this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844736787)].ToString(), string.Empty, a);
			}
			// Italic and bold are only ever set to true here, so a style from the parent keeps
			// them even if the node says otherwise.
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844736771)) && a.eggj[StringTable5.Lookup(-844736771)].ToString().Equals(StringTable5.Lookup(-844748461)))
			{
				b.elnj = true;
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844736871)) && (a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844748619)) || a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844988618)) || a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844695307)) || a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844694662)) || a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844455679)) || a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844693098)) || a.eggj[StringTable5.Lookup(-844736871)].ToString().Equals(StringTable5.Lookup(-844455657))))
			{
				b.elnk = true;
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844738376)))
			{
				b.elnm = this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844738376)].ToString(), string.Empty, a);
			}
			bool flag2 = false;
			bool flag3 = false;
			// The lookup value compared here means no colour, so it sets neither the colour nor
			// the flag used to choose elne.
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844994138)) && a.eggj[StringTable5.Lookup(-844994138)].ToString() != StringTable5.Lookup(-844747028))
			{
				flag3 = true;
				b.elnn = this.renderer.GetStyleApplier().ggkj(a.eggj[StringTable5.Lookup(-844994138)].ToString());
				if (a.eggj.ContainsKey(StringTable5.Lookup(-844957277)))
				{
					float num = this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844957277)].ToString(), string.Empty, a);
					// elnt is set only for a non-zero length, so zero leaves it null and
					// CreateTextElement uses 0.5.
					if (num != 0f)
					{
						b.elnt = new float?(this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844957277)].ToString(), string.Empty, a));
					}
				}
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844722672)) && a.eggj[StringTable5.Lookup(-844722672)].ToString() != StringTable5.Lookup(-844747028))
			{
				flag2 = true;
				b.elno = this.renderer.GetStyleApplier().ggkj(a.eggj[StringTable5.Lookup(-844722672)].ToString());
			}
			// elne is picked from which of fill and stroke were given; with neither, the value
			// from b is kept.
			if (flag2 && flag3)
			{
				b.elne = ElementStyle2.rjp.elnf;
			}
			else if (flag2 && !flag3)
			{
				b.elne = ElementStyle2.rjp.elng;
			}
			else if (!flag2 && flag3)
			{
				b.elne = ElementStyle2.rjp.elnh;
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844738505)))
			{
				if (a.eggj[StringTable5.Lookup(-844738505)].ToString() == StringTable5.Lookup(-844748523))
				{
					b.elnp = true;
				}
				if (a.eggj[StringTable5.Lookup(-844738505)].ToString() == StringTable5.Lookup(-844704723))
				{
					b.elnq = true;
				}
				if (a.eggj[StringTable5.Lookup(-844738505)].ToString() == StringTable5.Lookup(-844748507))
				{
					b.elnr = true;
				}
			}
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844738389)))
			{
				b.elns = this.lengthConverter.ConvertLength(a.eggj[StringTable5.Lookup(-844738389)].ToString(), string.Empty, a);
			}
			// The shorthand is parsed with fontCssRegex; its named groups override italic, bold,
			// size and family, and the family is only trimmed of trailing commas and semicolons,
			// not resolved.
			if (a.eggj.ContainsKey(StringTable5.Lookup(-844748956)))
			{
				Match match = this.fontCssRegex.Match(a.eggj[StringTable5.Lookup(-844748956)]);
				if (match.Success)
				{
					CaptureCollection captures = match.Groups[StringTable5.Lookup(-844747323)].Captures;
					if (captures.Count > 0 && captures[0].Value == StringTable5.Lookup(-844748461))
					{
						b.elnj = true;
					}
					CaptureCollection captures3 = match.Groups[StringTable5.Lookup(-844988200)].Captures;
					// This bold list has six values, while the separate weight attribute above
					// accepts seven.
					if (captures3.Count > 0 && (captures3[0].Value.Equals(StringTable5.Lookup(-844748619)) || captures3[0].Value.Equals(StringTable5.Lookup(-844695307)) || captures3[0].Value.Equals(StringTable5.Lookup(-844694662)) || captures3[0].Value.Equals(StringTable5.Lookup(-844455679)) || captures3[0].Value.Equals(StringTable5.Lookup(-844693098)) || captures3[0].Value.Equals(StringTable5.Lookup(-844455657))))
					{
						b.elnk = true;
					}
					CaptureCollection captures4 = match.Groups[StringTable5.Lookup(-844729154)].Captures;
					if (captures4.Count > 0)
					{
						b.elni = this.lengthConverter.ConvertLength(captures4[0].Value, string.Empty, a);
					}
					CaptureCollection captures5 = match.Groups[StringTable5.Lookup(-844748934)].Captures;
					if (captures5.Count > 0)
					{
						b.elnf = captures5[0].Value.TrimEnd(new char[]
						{
							',',
							';'
						});
					}
				}
			}
		}
		catch (Exception)
		{
			// Any exception discards everything parsed, including values from b, and returns a
			// fresh default style.
			b = new ElementStyle2();
		}
		return b;
	}

	/// <summary>
	/// Removes every occurrence of three fixed substrings, and of a fourth when b is true.
	/// </summary>
	internal static string CleanFontName(string a, bool b)
	{
		string text = a;
		if (b)
		{
			text = text.Replace(StringTable5.Lookup(-844756260), string.Empty);
		}
		text = text.Replace(StringTable5.Lookup(-844753817), string.Empty);
		text = text.Replace(StringTable5.Lookup(-844753847), string.Empty);
		text = text.Replace(StringTable5.Lookup(-844753803), string.Empty);
		return text;
	}

	/// <summary>
	/// Maps a font list to a usable family name: installed families first, then a probe system
	/// font, then embedded bytes, then font parts of the font source, and finally defaultFontName.
	/// </summary>
	internal string ResolveFontName(string a)
	{
		try
		{
			// Each candidate is compared with every installed family; the first match in list
			// order wins, returning the installed spelling.
			string[] array = a.Split(new string[]
			{
				StringTable5.Lookup(-844202062),
				StringTable5.Lookup(-844758424),
				StringTable5.Lookup(-844753871)
			}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string input in array)
			{
				foreach (FontFamily fontFamily in FontFamily.Families)
				{
					if (StreamCopier.bequ(fontFamily.Name, input, true))
					{
						return fontFamily.Name;
					}
				}
			}
			using Font systemFont = new Font(a, this.defaultFontSize);
			if (systemFont.Name.IndexOf(a, StringComparison.CurrentCultureIgnoreCase) > -1)
			{
				return systemFont.Name;
			}
			if (this.embeddedFonts.ContainsKey(a))
			{
				return a;
			}
			// Looks for a font part of kind aaiu.gyls whose family property has exactly one value
			// equal to a.
			if (this.fontSource.gxwa() != null)
			{
				foreach (DocumentPart part in this.fontSource.gxwa().gvbt())
				{
					if (part.ccmy() == aaiu.gyls)
					{
						string text2 = string.Empty;
						foreach (vij property in part.ccnd())
						{
							if (property.fnhl() == StringTable5.Lookup(-844736801) && property.fnhn() != null && property.fnhn().dfep().Count == 1)
							{
								text2 = property.fnhn().dfep()[0].dusp();
								break;
							}
						}
						if (!(text2 != a))
						{
							foreach (vij property2 in part.ccnd())
							{
								if (property2.fnhl() == StringTable5.Lookup(-844728649) && property2.fnhn() != null)
								{
									string text3 = null;
									// The hint is taken from the last matching entry in the list
									// and applies to every entry fetched in the loop below.
									foreach (olc entry in property2.fnhn().dfep())
									{
										if (entry.dust() != null && entry.dust().gtsm() == StringTable5.Lookup(-844729575))
										{
											text3 = entry.dust().gtso().dfep()[0].dusp();
										}
									}
									foreach (olc entry2 in property2.fnhn().dfep())
									{
										// A single-argument entry of this kind names a system
										// font, accepted only when its resolved name contains a.
										if (entry2.dust() != null && entry2.dust().gtsm() == StringTable5.Lookup(-844952245) && entry2.dust().gtso() != null && entry2.dust().gtso().dfep().Count == 1)
										{
											using Font font = new Font(entry2.dust().gtso().dfep()[0].dusp(), this.defaultFontSize);
											if (font.Name.IndexOf(a, StringComparison.CurrentCultureIgnoreCase) > -1)
											{
												return font.Name;
											}
										}
										else
										{
											// The first entry that fails that test is fetched
											// through uriResolver relative to baseUri, and its
											// bytes are stored under a, so later calls return at
											// the embeddedFonts check.
											Response resource = this.uriResolver.GetResource(this.baseUri, entry2.dusp(), new RequestHeaderCollection());
											byte[] array3;
											// The bytes go through msc when the hint matches, the
											// file extension matches, or the reference holds the
											// fixed substring; otherwise they are stored as
											// fetched.
											if (!string.IsNullOrEmpty(text3) && string.Equals(text3, StringTable5.Lookup(-844748600), StringComparison.OrdinalIgnoreCase) || (!string.IsNullOrEmpty(entry2.dusp()) && string.Equals(Path.GetExtension(entry2.dusp()), StringTable5.Lookup(-844748738), StringComparison.OrdinalIgnoreCase)) || (!string.IsNullOrEmpty(entry2.dusp()) && entry2.dusp().Contains(StringTable5.Lookup(-844373580))))
											{
												msc converter = new msc();
												MemoryStream memoryStream = new MemoryStream();
												converter.dfhz(new MemoryStream(resource.Data), memoryStream);
												array3 = memoryStream.ToArray();
											}
											else
											{
												array3 = resource.Data;
											}
											this.embeddedFonts.Add(a, array3);
											return a;
										}
									}
								}
							}
						}
					}
				}
			}
			return this.defaultFontName;
		}
		catch (Exception)
		{
			// A failed fetch or conversion, or any other exception, gives the default name instead
			// of an error.
			return this.defaultFontName;
		}
	}

	/// <summary>
	/// Builds one glyph cache from a's children: a header child sets the font name and Style, and
	/// glyph children add name-to-data entries, first entry winning.
	/// </summary>
	internal void LoadFontEntries(ElementNode7 a)
	{
		GlyphCache glyphCache = new GlyphCache();
		foreach (ElementNode7 child in a.eghl())
		{
			if (child.eggp == StringTable5.Lookup(-844785343))
			{
				if (child.eggj.ContainsKey(StringTable5.Lookup(-844736801)))
				{
					glyphCache.FontName = child.eggj[StringTable5.Lookup(-844736801)].ToString();
				}
				if (child.eggj.ContainsKey(StringTable5.Lookup(-844785327)))
				{
					glyphCache.Style = child.eggj[StringTable5.Lookup(-844785327)].ToString();
				}
			}
			if (child.eggp == StringTable5.Lookup(-844782356) || child.eggp == StringTable5.Lookup(-844784950))
			{
				string text = string.Empty;
				string text2 = string.Empty;
				if (child.eggj.ContainsKey(StringTable5.Lookup(-844785021)))
				{
					text = child.eggj[StringTable5.Lookup(-844785021)].ToString();
				}
				if (child.eggj.ContainsKey(StringTable5.Lookup(-844883714)))
				{
					text2 = child.eggj[StringTable5.Lookup(-844883714)].ToString();
				}
				if (child.eggj.ContainsKey(StringTable5.Lookup(-844728622)))
				{
					child.eggj[StringTable5.Lookup(-844728622)].ToString();
				}
				// The fallback glyph is stored under its own lookup key, which RenderText uses for
				// characters missing from the cache.
				if (child.eggp == StringTable5.Lookup(-844784950))
				{
					text = StringTable5.Lookup(-844784950);
				}
				if (!string.IsNullOrEmpty(text) && !glyphCache.GlyphWidths.ContainsKey(text))
				{
					glyphCache.GlyphWidths.Add(text, text2);
				}
			}
		}
		// Without a font name nothing is registered; a name already in glyphCaches makes Add
		// throw.
		if (!string.IsNullOrEmpty(glyphCache.FontName))
		{
			this.glyphCaches.Add(glyphCache.FontName, glyphCache);
		}
	}

	/// <summary>
	/// Font names drawn character by character through RenderSpacedText.
	/// </summary>
	private string[] spacedFontNames;

	/// <summary>
	/// Size factor for the probe font in MeasureCharWidth; it is static and not readonly, so one
	/// change affects every instance.
	/// </summary>
	private static float FontScale = 0.8f;

	/// <summary>
	/// Size for probe fonts in ResolveFontName and for mapped glyphs that give no size.
	/// </summary>
	private float defaultFontSize;

	/// <summary>
	/// Returned by ResolveFontName when no step finds a family.
	/// </summary>
	private string defaultFontName;

	private readonly Regex fontCssRegex;

	/// <summary>
	/// Font bytes by font name, filled by ResolveFontName and read by CreateTextElement.
	/// </summary>
	private readonly Dictionary<string, byte[]> embeddedFonts;

	private Aspose.Foundation.UriResolver.UriResolver uriResolver;

	private Uri baseUri;

	/// <summary>
	/// Horizontal offset for mapped glyphs, advanced by RenderMappedGlyph and exposed through
	/// GetBaseX and SetBaseX.
	/// </summary>
	private float baseX;

	/// <summary>
	/// Pen position shared across calls: set by ResetPositions and RenderLabel, shifted by
	/// alignment and advanced after each run.
	/// </summary>
	private float currentX;

	private float currentY;

	/// <summary>
	/// Glyph caches by font name, filled by RenderElement, RenderUnrecognized and LoadFontEntries
	/// and read by RenderText and RenderMappedGlyph.
	/// </summary>
	private readonly Dictionary<string, GlyphCache> glyphCaches;

	/// <summary>
	/// Maps glyph names to KerningPairs keys; RenderMappedGlyph draws only names found here.
	/// </summary>
	private readonly Dictionary<string, string> fontAliases;

	private LengthConverter2 lengthConverter;

	private SvgTransformer transformer;

	private SvgRenderer renderer;

	private FontSource2 fontSource;
}
