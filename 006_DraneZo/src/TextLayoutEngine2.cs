/*
 * Lays out text nodes from a parsed tree and adds them to a container, either as font-based text
 * blocks or as one vector glyph per character. For each text element, a caller first runs
 * ReadLayoutMetrics to set the pen position (currentLeft/currentTop), then RenderText, which
 * merges parent and node styles through ParseTextStyle, shifts the pen for alignment and chooses a
 * path: glyph sets, the special-font character path, or a TextBlock2. Every drawing path advances
 * currentLeft, so consecutive runs continue where the previous one ended. Glyph sets (glyphSets),
 * fonts downloaded through ResolveFontName (embeddedFonts) and the name map fontNameMap live on
 * the instance and persist across calls. RenderMappedGlyph keeps its own pen in runningOffset,
 * which callers read and reset through the accessors.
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

/// <summary>
/// Holds per-instance layout state, so one instance should serve a single document pass; its
/// dictionaries are not synchronized.
/// </summary>
internal sealed class TextLayoutEngine2
{
	/// <summary>
	/// RenderMappedGlyph is the only method here that reads or advances this offset, and nothing
	/// here resets it, so a caller starting a new line of mapped glyphs must set it back through
	/// SetRunningOffset.
	/// </summary>
	public float GetRunningOffset() {
		return runningOffset;
	}

	public void SetRunningOffset(float value) {
		runningOffset = value;
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy; RenderMappedGlyph only draws when the
	/// stripped attribute value is a key here, so the caller fills it through this reference.
	/// </summary>
	public Dictionary<string, string> GetFontNameMap() {
		return fontNameMap;
	}

	/// <summary>
	/// Stores the collaborators as given, with no checks; the baseUri and uriResolver are used only
	/// when ResolveFontName fetches a font source.
	/// </summary>
	internal TextLayoutEngine2(PathDrawer pathDrawer, FontSizeResolver sizeResolver, TransformParser transformParser, UriResolver uriResolver, LazyParsedText parsedText, Uri baseUri)
	{
		this.sizeResolver = sizeResolver;
		this.transformParser = transformParser;
		this.pathDrawer = pathDrawer;
		this.uriResolver = uriResolver;
		this.baseUri = baseUri;
		this.parsedText = parsedText;
	}

	/// <summary>
	/// The viewport is passed to size, transform and glyph resolution; any exception from any step
	/// ends the node with nothing further drawn and is not rethrown.
	/// </summary>
	internal void RenderText(TreeNode9 node, StyledElement3 container, System.Drawing.SizeF viewport)
	{
		try
		{
			// Parent first, then the node, using the parent's result as the base, so values set on
			// the node override inherited ones.
			TextStyle2 elementParams = ParseTextStyle(node.Parent, null, viewport);
			elementParams = ParseTextStyle(node, elementParams, viewport);

			// Must run before the text is drawn because it moves currentLeft, which every drawing
			// path below takes as its start.
			ApplyAlignment(node, elementParams);

			// Built-in glyph tables are used only when the node carries this attribute and the
			// resolved font name belongs to the registry's known names.
			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580455751)) && TextStyleRegistry.KnownNames.Contains(elementParams.FontName))
			{
				// Each built-in table is built once and cached in glyphSets under the font name,
				// so later nodes with the same font reuse it.
				if (!glyphSets.ContainsKey(elementParams.FontName))
				{
					GlyphCache3 newStyle = new GlyphCache3();
					FontMetricsProvider2 provider = new FontMetricsProvider2();

					Dictionary<string, ShapeElement2> list = null;
					if (elementParams.FontName == StringDecoder2.GetString(1580728209))
					{
						list = provider.CreateBaseGlyphTable();
					}
					else if (elementParams.FontName == StringDecoder2.GetString(1580224417))
					{
						list = provider.CreateAltGlyphTable();
					}
					else if (elementParams.FontName == StringDecoder2.GetString(1580837831))
					{
						list = provider.CreateOverrideGlyphTable();
					}
					else
					{
						// A known name that matches none of the three tables returns without
						// drawing and without caching anything.
						return;
					}

					// The provider's base size becomes the glyph set's units value, which
					// RenderGlyphs divides the font size by to get the glyph scale.
					newStyle.style = provider.BaseSize.ToString();
					newStyle.family = elementParams.FontName;
					foreach (var item in list)
					{
						// When several table entries share a key, the first one wins.
						if (!newStyle.advances.ContainsKey(item.Key.ToString()))
						{
							newStyle.advances.Add(item.Key.ToString(), item.Value.Text);
						}
					}
					glyphSets.Add(elementParams.FontName, newStyle);
				}
				RenderGlyphs(node, container, viewport, elementParams.FontName, elementParams, currentLeft, currentTop);
				return;
			}

			// A node whose font attribute, split on the separator, lists the family of any loaded
			// glyph set is drawn with the first such set found in dictionary order.
			foreach (KeyValuePair<string, GlyphCache3> entry in glyphSets)
			{
				string name = entry.Key.ToString();
				if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580726268)) && new List<string>(node.Attributes[StringDecoder2.GetString(1580726268)].ToString().Split(new string[] { StringDecoder2.GetString(1580709144) }, StringSplitOptions.RemoveEmptyEntries)).Contains(name))
				{
					RenderGlyphs(node, container, viewport, name, elementParams, currentLeft, currentTop);
					return;
				}
			}

			string value = node.Text.Trim();
			float left = currentLeft;
			float top = currentTop;

			// The parent's value is applied first and the node's own value second, so the node
			// wins when both are present.
			if (node.Parent.Attributes.ContainsKey(StringDecoder2.GetString(1580674877)))
			{
				elementParams.Background = pathDrawer.GetShapeTransformer().ParseColor(node.Parent.Attributes[StringDecoder2.GetString(1580674877)].ToString());
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580674877)))
			{
				elementParams.Background = pathDrawer.GetShapeTransformer().ParseColor(node.Attributes[StringDecoder2.GetString(1580674877)].ToString());
			}

			// Случай верхнего регистра
			if (node.Parent.Attributes.ContainsKey(StringDecoder2.GetString(1580726185)) && node.Parent.Attributes[StringDecoder2.GetString(1580726185)].ToString().Equals(StringDecoder2.GetString(1580671892)))
			{
				value = value.ToUpper();
				// Uppercase glyphs are taller, so the size is reduced: 13 becomes 10. Abs keeps
				// the size non-negative.
				elementParams.FontSize = Math.Abs(elementParams.FontSize / 1.3f);
			}

			if (node.Parent.Attributes.ContainsKey(StringDecoder2.GetString(1580345560)))
			{
				// Spacing is set only when the requested width is larger than the natural width;
				// CreateTextBlock then spreads the run to this target width.
				var width = sizeResolver.ToPoints(node.Parent.Attributes[StringDecoder2.GetString(1580345560)].ToString(), StringDecoder2.GetString(1580345560), node);
				float srcWidth = MeasureText(value, elementParams);
				// Spacing is only set when the requested width exceeds the natural width, and holds
				// that requested width as the target the block spreads the run to.
				if (width > srcWidth)
				{
					elementParams.Spacing = width;
				}
			}

			// Fonts listed in specialFontNames bypass the text block and are drawn one character
			// at a time as paths.
			foreach (string tag in specialFontNames)
			{
				if (elementParams.FontName == tag)
				{
					RenderCharacters(node, container, value, left, top, elementParams, viewport);
					return;
				}
			}

			TextBlock2 el = CreateTextBlock(elementParams, value, left, top);
			// Starts from an identity matrix so that a node or parent transform can be appended to
			// it below.
			el.SetAnnotation(new TransformMatrix4(1, 0, 0, 1, 0, 0));

			string transform = string.Empty;
			// The node's own transform is used first; the parent's is consulted only when the node
			// has none or an empty one.
			node.Attributes.TryGetValue(StringDecoder2.GetString(1580706934), out transform);
			if (string.IsNullOrEmpty(transform))
			{
				node.GetParent().Attributes.TryGetValue(StringDecoder2.GetString(1580706934), out transform);
			}

			if (!string.IsNullOrEmpty(transform))
			{
				var matrix = MatrixConverter.ToMatrix(transformParser.ParseTransform(transform, viewport));
				// Append applies the parsed transform after the block's existing matrix.
				el.GetTree().Multiply(matrix, MatrixOrder.Append);
			}

			container.AddChild(el);
			// Advances the pen by the regular-style width of the run, so the next run on the same
			// line starts after this one.
			currentLeft += MeasureText(value, elementParams);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Draws each character as a path from the named glyph set, then optionally one horizontal
	/// decoration line; glyphSets must already contain fontName.
	/// </summary>
	internal void RenderGlyphs(TreeNode9 node, StyledElement3 container, System.Drawing.SizeF viewport, String fontName, TextStyle2 textStyle, float startLeft, float startTop)
	{
		string value = node.Text.Trim();
		GlyphCache3 style = glyphSets[fontName];
		float left = startLeft;
		float top = startTop;

		// Рисуем текст побуквенно
		foreach (char ch in value)
		{
			float width;

			if (ch != ' ')
			{
				width = MeasureCharWidth(ch, textStyle);
			}
			else
			{
				// Spaces are not measured; they advance by half the font size, so 20 advances 10.
				width = textStyle.FontSize / 2;
			}

			float size = 1;
			if (!string.IsNullOrEmpty(style.style))
			{
				// The units value converts glyph-space coordinates to the font size, so size 20
				// with units 1000 gives a scale of 0.02.
				size = textStyle.FontSize / (float)Convert.ToDecimal(style.style);
			}

			// Имеется ли отдельный блок для для отрисовки данного символа
			if (style.advances.ContainsKey(ch.ToString()))
			{
				RenderGlyphElement(node, style.advances[ch.ToString()].ToString(), size, left, top, container, viewport, true);
			}
			else
			{
				// Characters without their own entry use the entry stored under the fallback key;
				// a set without that entry throws, which RenderText catches.
				RenderGlyphElement(node, style.advances[StringDecoder2.GetString(1580467823)].ToString(), size, left, top, container, viewport, true);
			}

			left += width;
			// Both the local x and the shared pen move, so the line below can span from startLeft
			// to the final pen position.
			currentLeft += width;
		}

		// At most one decoration is drawn; when several flags are set, the first in this order
		// selects the vertical position.
		if (textStyle.IsHidden || textStyle.Overline || textStyle.Wrapped)
		{
			TreeNode9 line = new TreeNode9(StringDecoder2.GetString(1580453923), new Dictionary<string, string>(), null);
			line.Attributes.Add(StringDecoder2.GetString(1580455509), StringDecoder2.GetString(1580699529));

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580674877)))
			{
				line.Attributes.Add(StringDecoder2.GetString(1580674877), node.Attributes[StringDecoder2.GetString(1580674877)].ToString());
			}
			else
			{
				line.Attributes.Add(StringDecoder2.GetString(1580674877), StringDecoder2.GetString(1580699529));
			}

			// Written under the same key ReadLayoutMetrics reads into currentLeft.
			line.Attributes.Add(StringDecoder2.GetString(1580719855), startLeft.ToString());

			if (textStyle.IsHidden)
			{
				// Offsets are relative to startTop and scaled by the font size: at 20 they are +2,
				// -16 and about -6.67 respectively.
				line.Attributes.Add(StringDecoder2.GetString(1580719866), (startTop + textStyle.FontSize / 10).ToString());
			}
			else if (textStyle.Overline)
			{
				line.Attributes.Add(StringDecoder2.GetString(1580719866), (startTop - textStyle.FontSize * 0.8f).ToString());
			}
			else if (textStyle.Wrapped)
			{
				line.Attributes.Add(StringDecoder2.GetString(1580719866), (startTop - textStyle.FontSize / 3).ToString());
			}

			// This length equals the run width only when startLeft matched currentLeft at entry,
			// as it does when RenderText passes currentLeft.
			line.Attributes.Add(StringDecoder2.GetString(1580724628), (currentLeft - startLeft).ToString());
			// Scales with the font size, for example 20 / 14 ≈ 1.43.
			line.Attributes.Add(StringDecoder2.GetString(1580725828), (textStyle.FontSize / 14).ToString());

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
			{
				line.Attributes.Add(StringDecoder2.GetString(1580706934), node.Attributes[StringDecoder2.GetString(1580706934)].ToString());
			}

			// Рисуем подчеркивание/перечеркнутый текст
			pathDrawer.RenderShape(line, container, viewport, true);
		}
	}

	/// <summary>
	/// Builds the font-based block for one run and, when spacing applies, attaches a per-character
	/// advance list.
	/// </summary>
	private TextBlock2 CreateTextBlock(TextStyle2 style, string value, float left, float top)
	{
		FontStyle fs = FontStyle.Regular;
		if (style.Underline)
		{
			fs |= FontStyle.Italic;
		}

		if (style.Bold)
		{
			fs |= FontStyle.Bold;
		}

		TextFont textFont;
		// Fonts downloaded by ResolveFontName are read from their stored bytes; every other name
		// goes through the font configuration.
		if (embeddedFonts.ContainsKey(style.FontName))
		{
			StreamSourceBase source = new ByteArrayStream(embeddedFonts[style.FontName]);
			TextFont embeddedFont = new TextFont(style.FontSize, fs, new TrueTypeFontReader().Read3(source, style.FontName));
			textFont = embeddedFont;
		}
		else
		{
			textFont = CreateFont(style, fs);
		}

		var textSize = textFont.GetTextSize(value);

		// An unset opacity defaults to 0.5 here.
		TextBlock2 _contentItem = new TextBlock2(textFont, ArgbColorConverter.FromColor(style.Background), ArgbColorConverter.FromColor(style.Foreground), style.Opacity.HasValue ? style.Opacity.Value : 0.5f, new PointF(left, top), value, textSize, 0);

		// Если для текста указано равномерное распределение текста по строке
		if (!style.Spacing.Equals(0f) && value.Length > 1)
		{
			float width = textFont.GetTextSize(value).Width;
			if (!style.Spacing.Equals(width))
			{
				// Distributes the difference over the gaps: natural width 100, target 130 and four
				// characters give a shift of -10, so each advance grows by 10.
				float charShift = (width - style.Spacing) / (value.Length - 1);
				ChannelData.ChannelBuilder list = new ChannelData.ChannelBuilder();
				foreach (char ch in value)
				{
					float charWidth = textFont.GetFont().GetCharWidth(ch, textFont.GetSize());
					// The last character's advance is also adjusted, but nothing follows it, so
					// the visible spread comes from the gaps between characters.
					list.Add(null, charWidth - charShift, 0f, 0f);
				}

				_contentItem.SetResource(list.Build());
			}
		}
		else if (!style.LetterSpacing.Equals(0f) && value.Length > 1)
		{
			ChannelData.ChannelBuilder list = new ChannelData.ChannelBuilder();
			foreach (char ch in value)
			{
				float charWidth = textFont.GetFont().GetCharWidth(ch, textFont.GetSize());
				// Each advance is the character's own width plus the fixed letter spacing, for
				// example 6 + 1.5 = 7.5.
				list.Add(null, charWidth + style.LetterSpacing, 0f, 0f);
			}

			_contentItem.SetResource(list.Build());
		}

		return _contentItem;
	}

	/// <summary>
	/// Lookup and creation are delegated to the shared FontConfiguration instance.
	/// </summary>
	private static TextFont CreateFont(TextStyle2 style, FontStyle fs)
	{
		return FontConfiguration.GetInstance().CreateFormat(style.FontName, style.FontSize, fs);
	}

	/// <summary>
	/// Shifts the pen left by half or by all of the run width, depending on the parent's value for
	/// this attribute: a 40-wide run moves 20 or 40.
	/// </summary>
	private void ApplyAlignment(TreeNode9 node, TextStyle2 elementParams)
	{
		if (node.Parent.Attributes.ContainsKey(StringDecoder2.GetString(1580378650)))
		{
			if (node.Parent.Attributes[StringDecoder2.GetString(1580378650)].ToString() == StringDecoder2.GetString(1580691475))
			{
				float width = MeasureText(node.Text.Trim(), elementParams);
				currentLeft -= width / 2;
			}

			if (node.Parent.Attributes[StringDecoder2.GetString(1580378650)].ToString() == StringDecoder2.GetString(1580668665))
			{
				float width = MeasureText(node.Text.Trim(), elementParams);
				currentLeft -= width;
			}
		}
	}

	/// <summary>
	/// Always measures in regular style, so bold width differences are not reflected; any failure
	/// gives 0 instead of an exception.
	/// </summary>
	private static float MeasureText(string text, TextStyle2 style)
	{
		TextFont font;
		SizeF size = default(SizeF);

		try
		{
			font = CreateFont(style, FontStyle.Regular);
			if (font == null)
			{
				// A null font falls back to the same name held in fallbackFontName, at the
				// requested size.
				font = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580728209), style.FontSize, FontStyle.Regular);
			}

			size = font.GetTextSize(text);
			return size.Width;
		}
		catch (Exception)
		{
			return 0;
		}
	}

	/// <summary>
	/// Forces the style to the catalog font name, builds that glyph set once from ItemCatalog, and
	/// then draws through RenderGlyphs.
	/// </summary>
	private void RenderCatalogText(TreeNode9 node, StyledElement3 container, System.Drawing.SizeF viewport, TextStyle2 style, float left, float top)
	{
		GlyphCache3 glyphSet;
		string value = StringDecoder2.GetString(1580837850);
		style.FontName = value;

		if (!glyphSets.ContainsKey(value))
		{
			glyphSet = new GlyphCache3();

			ItemCatalog catalog = new ItemCatalog();
			glyphSet.family = value;
			glyphSet.style = catalog.BaseSize.ToString();

			foreach (KeyValuePair<string, ShapeElement2> entry in catalog.Entries)
			{
				if (entry.Value != null && entry.Value != null)
				{
					ShapeElement2 element = entry.Value;
					// Duplicate keys keep the first catalog entry.
					if (!glyphSet.advances.ContainsKey(element.Key))
					{
						glyphSet.advances.Add(element.Key, element.Text);
					}
				}
			}

			glyphSets.Add(glyphSet.family, glyphSet);
		}

		RenderGlyphs(node, container, viewport, value, style, left, top);
	}

	/// <summary>
	/// Resets the pen for a new node: a missing position attribute gives 0 rather than keeping the
	/// previous value, and the second attribute on each axis is added as an offset.
	/// </summary>
	internal void ReadLayoutMetrics(TreeNode9 node, SizeF viewport)
	{
		if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580719855)))
		{
			// Position 50 with an offset of 5 gives currentLeft 55.
			currentLeft = sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580719855)].ToString(), StringDecoder2.GetString(1580719855), node, viewport, false);
		}
		else
		{
			currentLeft = 0;
		}

		if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580455652)))
		{
			currentLeft += sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580455652)].ToString(), StringDecoder2.GetString(1580455652), node, viewport, false);
		}

		if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580719866)))
		{
			currentTop = sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580719866)].ToString(), StringDecoder2.GetString(1580719866), node, viewport, false);
		}
		else
		{
			currentTop = 0;
		}

		if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580455679)))
		{
			currentTop += sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580455679)].ToString(), StringDecoder2.GetString(1580455679), node, viewport, false);
		}
	}

	/// <summary>
	/// Finds the rightmost inked column of a character drawn in black on a white square bitmap
	/// twice the font size across.
	/// </summary>
	private float MeasureCharWidth(char ch, TextStyle2 style)
	{
		float maxR;
		float maxL;
		Bitmap bitmap = null;
		Graphics g = null;
		Font font = null;

		try
		{
			if (ch == ' ')
			{
				// A space is treated as one full font size wide.
				return style.FontSize;
			}

			maxL = style.FontSize * 2f;
			maxR = maxL;

			RectangleF rf = new RectangleF(0, 0, maxL, maxR);
			// At font size 20 the bitmap is 40 by 40 and the character is drawn at 16 because of
			// glyphScale; sizes below 1 give a zero-sized bitmap, which makes Bitmap throw, so the
			// result is 0.
			bitmap = new Bitmap((int)Math.Truncate(maxL), (int)Math.Truncate(maxR), PixelFormat.Format24bppRgb);

			g = Graphics.FromImage(bitmap);
			g.FillRectangle(System.Drawing.Brushes.White, rf);
			font = new Font(style.FontName, style.FontSize * glyphScale);
			g.DrawString(ch.ToString(), font, System.Drawing.Brushes.Black, new PointF(0, 0));
			g.DrawImageUnscaled(bitmap, 0, 0);

			// Columns are scanned from right to left, so the first non-white pixel gives the
			// rightmost inked x, which is returned as the width.
			for (int x = (int)Math.Truncate(maxL - 1f); x >= 0; x--)
			{
				for (int y = (int)Math.Truncate(maxR - 1f); y >= 0; y--)
				{
					Color color = bitmap.GetPixel(x, y);
					if (color.R < 255 || color.G < 255 || color.B < 255)
					{
						return x;
					}
				}
			}

			// A character that leaves no ink returns the full bitmap width.
			return maxL;
		}
		catch (Exception)
		{
			return 0;
		}
		finally
		{
			// GDI+ objects are released on every exit path, including the early return for a
			// space.
			if (font != null) font.Dispose();
			if (g != null) g.Dispose();
			if (bitmap != null) bitmap.Dispose();
		}
	}

	/// <summary>
	/// Wraps one glyph path in a synthetic element and hands it to the path drawer, composing a
	/// transform that places and scales it.
	/// </summary>
	private void RenderGlyphElement(TreeNode9 node, string glyph, float scale, float left, float top, StyledElement3 container, SizeF viewport, bool invertY)
	{
		string transform;
		var blockArguments = new Dictionary<string, string>();
		blockArguments.Add(StringDecoder2.GetString(1580565523), glyph);
		transform = string.Empty;

		// The node's own transform comes first in the string, so the placement and scale pieces
		// follow it.
		if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
		{
			transform = transform + node.Attributes[StringDecoder2.GetString(1580706934)];
		}

		// Invariant culture keeps '.' as the decimal separator, so the transform parses the same
		// under any thread culture.
		transform = transform + StringDecoder2.GetString(1580836895) + Convert.ToString(left, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709144) + Convert.ToString(top, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580704161);

		if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580455751)))
		{
			transform = transform + StringDecoder2.GetString(1580837860) + node.Attributes[StringDecoder2.GetString(1580455751)] + StringDecoder2.GetString(1580704161);
		}

		// Scale appears twice, once per axis; when invertY is set, the second value gets a prefix
		// that flips the glyph's y axis.
		transform = transform + StringDecoder2.GetString(1580837877) + Convert.ToString(scale, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709144);

		if (invertY == true)
		{
			transform = transform + StringDecoder2.GetString(1580698598);
		}

		transform = transform + Convert.ToString(scale, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580704161);

		if (node.Parent.Attributes.ContainsKey(StringDecoder2.GetString(1580655398)))
		{
			// The parent's value is converted to points and negated before it is appended.
			var offset = sizeResolver.ToPoints(node.Parent.Attributes[StringDecoder2.GetString(1580655398)].ToString(), String.Empty, node);
			var prm = StringDecoder2.GetString(1580837860) + (offset * -1).ToString() + StringDecoder2.GetString(1580704161);
			transform = transform + prm;
		}

		blockArguments.Add(StringDecoder2.GetString(1580706934), transform);

		// Keys already set here win, so the node's own attributes cannot replace the glyph path or
		// the composed transform; the attribute already folded into the transform is not copied.
		foreach (KeyValuePair<string, string> entry in node.Attributes)
		{
			if (!blockArguments.ContainsKey(entry.Key.ToString()))
			{
				if (entry.Key.ToString() != StringDecoder2.GetString(1580455751))
				{
					blockArguments.Add(entry.Key.ToString().Trim(), entry.Value.ToString().Trim());
				}
			}
		}

		TreeNode9 glyphNode = new TreeNode9(StringDecoder2.GetString(1580455488), new Dictionary<string, string>(blockArguments), null);

		pathDrawer.RenderElement(glyphNode, container, viewport);
	}

	/// <summary>
	/// Draws one glyph chosen by an indirect name and advances runningOffset instead of
	/// currentLeft.
	/// </summary>
	internal void RenderMappedGlyph(TreeNode9 node, StyledElement3 container, System.Drawing.SizeF viewport)
	{
		try
		{
			string value = String.Empty;
			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580726268)))
			{
				value = node.Attributes[StringDecoder2.GetString(1580726268)].ToString();
			}

			if (glyphSets.ContainsKey(value))
			{
				var style = glyphSets[value];
				// The lookup uses this attribute directly, so a node without it throws, and the
				// catch below skips the node.
				string lineStyleName = node.Attributes[StringDecoder2.GetString(1580336679)].ToString();

				if (lineStyleName.StartsWith(StringDecoder2.GetString(1580711850)))
				{
					// A single leading marker character is stripped before the value is looked up
					// in fontNameMap.
					lineStyleName = lineStyleName.Remove(0, 1);
				}

				if (fontNameMap.ContainsKey(lineStyleName))
				{
					// Without a size on the parent, the glyph is drawn at defaultFontSize, 10.
					float blockLineSize = defaultFontSize;
					float left = 0, top = 0;
					if (node.GetParent().Attributes.ContainsKey(StringDecoder2.GetString(1580719855)))
					{
						left = sizeResolver.ToPoints(node.GetParent().Attributes[StringDecoder2.GetString(1580719855)].ToString(), StringDecoder2.GetString(1580719855), node);
					}
					if (node.GetParent().Attributes.ContainsKey(StringDecoder2.GetString(1580719866)))
					{
						top = sizeResolver.ToPoints(node.GetParent().Attributes[StringDecoder2.GetString(1580719866)].ToString(), StringDecoder2.GetString(1580719866), node);
					}

					if (node.GetParent().Attributes.ContainsKey(StringDecoder2.GetString(1580726158)))
					{
						blockLineSize = sizeResolver.ToPoints(node.GetParent().Attributes[StringDecoder2.GetString(1580726158)].ToString(), StringDecoder2.GetString(1580726158), node);
					}

					// Same conversion as in RenderGlyphs: a size of 10 with units 1000 gives a
					// scale of 0.01.
					float typeDrawingSize = blockLineSize / (float)Convert.ToDecimal(style.style);
					// The mapped name is looked up in the set's kerning table, not in its
					// advances.
					var typeName = style.kerning[fontNameMap[lineStyleName].ToString()].ToString();

					RenderGlyphElement(node, typeName, typeDrawingSize, left + runningOffset, top, container, viewport, true);
					// Each glyph advances by 70% of the size, so at 10 the next one starts 7
					// further right.
					runningOffset += blockLineSize * 0.7f;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Draws each character of text as a separate path element taken from the base glyph table, at
	/// a fixed small scale.
	/// </summary>
	internal void RenderCharacters(TreeNode9 node, StyledElement3 container, string text, float left, float top, TextStyle2 style, SizeF viewport)
	{
		TextStyleRegistry registry = new FontMetricsProvider2();
		((FontMetricsProvider2)registry).CreateBaseGlyphTable();

		float newLeft = 0;
		foreach (char ch in text)
		{
			TreeNode9 charNode = new TreeNode9(StringDecoder2.GetString(1580455488), new Dictionary<string, string>(), node);
			// Characters missing from the table still get an element, but one without a path
			// attribute.
			if (registry.Entries.ContainsKey(ch.ToString()))
			{
				charNode.Attributes.Add(StringDecoder2.GetString(1580565523), registry.Entries[ch.ToString()].Text);
			}

			// These numbers use the invariant culture, as in RenderGlyphElement.
			string transform = StringDecoder2.GetString(1580837771) + 0.01f.ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580837790);
			transform += StringDecoder2.GetString(1580837778);
			transform = transform + StringDecoder2.GetString(1580836895) + (left + newLeft).ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709144) + (top).ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580704161);
			charNode.Attributes.Add(StringDecoder2.GetString(1580706934), transform);
			pathDrawer.RenderElement(charNode, container, viewport);
			// Advances by the measured ink width, which for a space is a full font size.
			newLeft += MeasureCharWidth(ch, style);
		}

		// The whole run width is added to the shared pen at once, after every character has been
		// placed relative to left.
		currentLeft += newLeft;
	}

	/// <summary>
	/// Copies values from the node's attributes onto style, or onto a new style when it is null;
	/// when the node has no font attribute, the name is reset to the fixed default, even if style
	/// came from the parent.
	/// </summary>
	internal TextStyle2 ParseTextStyle(TreeNode9 node, TextStyle2 style, System.Drawing.SizeF viewport)
	{
		bool skipFontName;

		try
		{
			style = style ?? new TextStyle2();
			skipFontName = false;

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580671911)))
			{
				if (node.Attributes[StringDecoder2.GetString(1580671911)].ToString().Equals(StringDecoder2.GetString(1580666349)))
				{
					style.Centered = true;
				}

				if (node.Attributes[StringDecoder2.GetString(1580671911)].ToString().Equals(StringDecoder2.GetString(1580666362)))
				{
					style.ShowShadow = true;
				}
			}

			// Определяем имя шрифта
			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580726268)) && !skipFontName)
			{
				// Surrounding single quotes are trimmed before the name is resolved against
				// installed, embedded or declared fonts.
				style.FontName = ResolveFontName(node.Attributes[StringDecoder2.GetString(1580726268)].ToString().Trim('\''));
			}
			else if (!skipFontName)
			{
				style.FontName = StringDecoder2.GetString(1580666589);
			}

			// Размер шрифта
			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580726158)))
			{
				style.FontSize = sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580726158)].ToString(), String.Empty, node);
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580726174)) && node.Attributes[StringDecoder2.GetString(1580726174)].ToString().Equals(StringDecoder2.GetString(1580697696)))
			{
				style.Underline = true;
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580726202)))
			{
				if (node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580697670)) || node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580410341)) || node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580639258)) || node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580639919)) || node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580951842)) || node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580642107)) || node.Attributes[StringDecoder2.GetString(1580726202)].ToString().Equals(StringDecoder2.GetString(1580951860)))
				{
					style.Bold = true;
				}
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580724309)))
			{
				style.LetterSpacing = sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580724309)].ToString(), String.Empty, node);
			}

			bool fore = false;
			bool back = false;

			// A value equal to the excluded keyword leaves this part of the style untouched.
			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580455509)) && node.Attributes[StringDecoder2.GetString(1580455509)].ToString() != StringDecoder2.GetString(1580699529))
			{
				back = true;
				style.Foreground = pathDrawer.GetShapeTransformer().ParseColor(node.Attributes[StringDecoder2.GetString(1580455509)].ToString());
				if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580377686)))
				{
					// An opacity that converts to 0 is ignored, so an inherited opacity survives.
					if (sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580377686)].ToString(), String.Empty, node) != 0f)
					{
						style.Opacity = sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580377686)].ToString(), String.Empty, node);
					}
				}
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580674877)) && node.Attributes[StringDecoder2.GetString(1580674877)].ToString() != StringDecoder2.GetString(1580699529))
			{
				fore = true;
				style.Background = pathDrawer.GetShapeTransformer().ParseColor(node.Attributes[StringDecoder2.GetString(1580674877)].ToString());
			}

			// When neither color is set on this node, Mode keeps whatever it already had, for
			// example the parent's value.
			if (fore && back)
			{
				style.Mode = TextStyle2.PositionMode.Both;
			}
			else if (fore && !back)
			{
				style.Mode = TextStyle2.PositionMode.TextOnly;
			}
			else if (!fore && back)
			{
				style.Mode = TextStyle2.PositionMode.FillOnly;
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580724676)))
			{
				if (node.Attributes[StringDecoder2.GetString(1580724676)].ToString() == StringDecoder2.GetString(1580697638))
				{
					style.IsHidden = true;
				}

				if (node.Attributes[StringDecoder2.GetString(1580724676)].ToString() == StringDecoder2.GetString(1580691522))
				{
					style.Overline = true;
				}

				if (node.Attributes[StringDecoder2.GetString(1580724676)].ToString() == StringDecoder2.GetString(1580697654))
				{
					style.Wrapped = true;
				}
			}

			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580724296)))
			{
				style.Tolerance = sizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580724296)].ToString(), String.Empty, node);
			}

			// The shorthand value is matched against fontPattern; for each named group only the
			// first capture is used, and it can override values set above.
			if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580697201)))
			{
				var match = fontPattern.Match(node.Attributes[StringDecoder2.GetString(1580697201)]);

				if (match.Success)
				{
					var matchStyle = match.Groups[StringDecoder2.GetString(1580698838)].Captures;
					if (matchStyle.Count > 0)
					{
						if (matchStyle[0].Value == StringDecoder2.GetString(1580697696))
						{
							style.Underline = true;
						}
					}

					var matchFlags = match.Groups[StringDecoder2.GetString(1580412059)].Captures;
					if (matchFlags.Count > 0)
					{
						if (matchFlags[0].Value.Equals(StringDecoder2.GetString(1580697670)) || matchFlags[0].Value.Equals(StringDecoder2.GetString(1580639258)) || matchFlags[0].Value.Equals(StringDecoder2.GetString(1580639919)) || matchFlags[0].Value.Equals(StringDecoder2.GetString(1580951842)) || matchFlags[0].Value.Equals(StringDecoder2.GetString(1580642107)) || matchFlags[0].Value.Equals(StringDecoder2.GetString(1580951860)))
						{
							style.Bold = true;
						}
					}

					// Находим размер шрифта
					var matchFontSize = match.Groups[StringDecoder2.GetString(1580717151)].Captures;
					if (matchFontSize.Count > 0)
					{
						style.FontSize = sizeResolver.ToPoints(matchFontSize[0].Value.ToString(), String.Empty, node);
					}

					// Имя шрифта
					var matchFontName = match.Groups[StringDecoder2.GetString(1580697115)].Captures;
					if (matchFontName.Count > 0)
					{
						// Trailing commas and semicolons left by the match are removed from the
						// family name.
						style.FontName = matchFontName[0].Value.TrimEnd(new[] { ',', ';' });
					}
				}
			}

			return style;
		}
		catch (Exception)
		{
			// A failure returns a fresh default style, which drops any values inherited through
			// the style parameter.
			return new TextStyle2();
		}
	}

	/// <summary>
	/// Removes three fixed substrings from values, and a fourth one first when stripAll is true.
	/// </summary>
	internal static string StripFontMarkers(string values, bool stripAll)
	{
		string result = values;

		if (stripAll)
		{
			result = result.Replace(StringDecoder2.GetString(1580706615), "");
		}

		result = result.Replace(StringDecoder2.GetString(1580706482), "");
		result = result.Replace(StringDecoder2.GetString(1580706464), "");
		result = result.Replace(StringDecoder2.GetString(1580709212), "");
		return result;
	}

	/// <summary>
	/// Resolves in order: an installed family matching any listed part, a name GDI+ accepts
	/// directly, a previously downloaded font, and then a font-face declaration in the parsed
	/// stylesheet; otherwise fallbackFontName.
	/// </summary>
	internal string ResolveFontName(string name)
	{
		string _fontName;

		try
		{
			// The name is treated as a list; empty pieces are dropped so repeated separators add
			// no empty candidates.
			string[] parts = name.Split(new[] { StringDecoder2.GetString(1581196342), StringDecoder2.GetString(1580704150), StringDecoder2.GetString(1580709144) }, StringSplitOptions.RemoveEmptyEntries);
			FontFamily fontFamilySample = null;
			string sampleName;
			for (int i = 0; i < parts.Length; i++)
			{
				sampleName = parts[i];
				// The first installed family whose name matches any part is returned, trying parts
				// in their listed order.
				FontFamily[] installedFonts = FontFamily.Families;
				for (int j = 0; j < installedFonts.Length; j++)
				{
					FontFamily fm = installedFonts[j];
					// Перебираем установленные в системе шрифты
					if (UtilityHelpers.Contains(fm.Name, sampleName, true))
					{
						fontFamilySample = fm;
						_fontName = fontFamilySample.Name;
						return _fontName;
					}
				}
			}

			using Font testFont = new Font(name, defaultFontSize);
			// GDI+ substitutes another family for an unknown name, so the resulting name is
			// checked to contain the request before it is accepted.
			if (testFont.Name.IndexOf(name, StringComparison.CurrentCultureIgnoreCase) > -1)
			{
				_fontName = testFont.Name;
				return _fontName;
			}
			else
			{
				if (embeddedFonts.ContainsKey(name))
				{
					_fontName = name;
					return _fontName;
				}
				else
				{
					if (parsedText.GetParsed() != null)
					{
						string fontFormat;
						// Only groups of the font-face kind are inspected, and the first one whose
						// single-valued name label equals the requested name is used.
						foreach (ModelGroup group in parsedText.GetParsed().GetGroups())
						{
							if (group.GetMaterial() == DefinitionKind.FontFace)
							{
								string fontName = string.Empty;
								foreach (LabelSettings item in group.GetBones())
								{
									if (item.GetLabel() == StringDecoder2.GetString(1580726268) && item.GetStyle() != null && item.GetStyle().GetItems().Count == 1)
									{
										fontName = item.GetStyle().GetItems()[0].GetText();
										break;
									}
								}

								if (fontName == name)
								{
									foreach (LabelSettings item in group.GetBones())
									{
										if (item.GetLabel() == StringDecoder2.GetString(1580717636) && item.GetStyle() != null)
										{
											fontFormat = null;
											// When several items carry the format function, the
											// last one's first argument is kept.
											foreach (ParserState2 option in item.GetStyle().GetItems())
											{
												if (option.GetSource() != null && option.GetSource().GetName() == StringDecoder2.GetString(1580716602))
												{
													fontFormat = option.GetSource().GetArguments().GetItems()[0].GetText();
												}
											}

											foreach (ParserState2 itemChild in item.GetStyle().GetItems())
											{
												// A source given as a local reference is tried as an
												// installed font; when it does not match, the loop
												// moves on to the next source item.
												if (itemChild.GetSource() != null && itemChild.GetSource().GetName() == StringDecoder2.GetString(1580378894) && itemChild.GetSource().GetArguments() != null && itemChild.GetSource().GetArguments().GetItems().Count == 1)
												{
													// Пытаемся загрузить шрифт по ссылке - возможно он есть в локальной системе
													Font testFontLocal = new Font(itemChild.GetSource().GetArguments().GetItems()[0].GetText(), defaultFontSize);
													string testFontLocalName = testFontLocal.Name;
													testFontLocal.Dispose();
													if (testFontLocalName.IndexOf(name, StringComparison.CurrentCultureIgnoreCase) > -1)
													{
														_fontName = testFontLocalName;
														return _fontName;
													}

													continue;
												}

												// Any other source item is fetched relative to
												// baseUri; the first one fetched is stored and
												// returned, even if later items exist.
												Response response = uriResolver.GetResource(baseUri, itemChild.GetText(), new RequestHeaderCollection());

												var data = response.Data;

												// The data is converted when the declared format,
												// the file extension, or a substring of the source
												// text marks it as needing conversion.
												if (
													(!string.IsNullOrEmpty(fontFormat)
														&& string.Equals(fontFormat, StringDecoder2.GetString(1580698085), StringComparison.OrdinalIgnoreCase)
													||
													(!string.IsNullOrEmpty(itemChild.GetText())
														&& string.Equals(Path.GetExtension(itemChild.GetText()), StringDecoder2.GetString(1580698079), StringComparison.OrdinalIgnoreCase))
													||
													(!string.IsNullOrEmpty(itemChild.GetText()) && itemChild.GetText().Contains(
														StringDecoder2.GetString(1580837823)
														)))
													)
												{
													WoffWriter fontConverter = new WoffWriter();

													MemoryStream memStream = new MemoryStream();
													fontConverter.Write(new MemoryStream(data), memStream);
													// ToArray copies only the written data.
													data = memStream.ToArray();
												}

												// Add cannot hit a duplicate here, because this path
												// is reached only after embeddedFonts was found not
												// to contain name.
												embeddedFonts.Add(name, data);
												_fontName = name;
												return _fontName;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return fallbackFontName;
		}
		catch (Exception)
		{
			return fallbackFontName;
		}
	}

	/// <summary>
	/// Builds one glyph set from the direct children of root: one kind of child supplies family and
	/// units, and two other kinds supply key-to-path entries.
	/// </summary>
	internal void LoadGlyphSet(TreeNode9 root)
	{
		TreeNode9 child = default(TreeNode9);
		var style = new GlyphCache3();

		foreach (TreeNode9 item in root.GetChildren())
		{
			child = item;

			if (child.Name == StringDecoder2.GetString(1580467414))
			{
				if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580726268)))
				{
					style.family = child.Attributes[StringDecoder2.GetString(1580726268)].ToString();
				}

				if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580467430)))
				{
					style.style = child.Attributes[StringDecoder2.GetString(1580467430)].ToString();
				}
			}

			if (child.Name == StringDecoder2.GetString(1580466189) || child.Name == StringDecoder2.GetString(1580467823))
			{
				string key = string.Empty;
				string path = string.Empty;

				if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580467732)))
				{
					key = child.Attributes[StringDecoder2.GetString(1580467732)].ToString();
				}

				if (child.Attributes.ContainsKey(StringDecoder2.GetString(1580565523)))
				{
					path = child.Attributes[StringDecoder2.GetString(1580565523)].ToString();
				}

				// The second kind of entry is always stored under its element name, which is the
				// fallback key RenderGlyphs uses for unmapped characters.
				if (child.Name == StringDecoder2.GetString(1580467823))
				{
					key = StringDecoder2.GetString(1580467823);
				}

				if (!string.IsNullOrEmpty(key))
				{
					// Duplicate keys keep the first path found.
					if (!style.advances.ContainsKey(key))
					{
						style.advances.Add(key, path);
					}
				}
			}
		}

		// A set without a family is discarded; loading a family that is already present makes
		// Dictionary.Add throw, since this method catches nothing.
		if (!string.IsNullOrEmpty(style.family))
		{
			glyphSets.Add(style.family, style);
		}
	}

	/// <summary>
	/// Factor applied to the font size when MeasureCharWidth draws a character, so size 20 renders
	/// at 16.
	/// </summary>
	private static float glyphScale = 0.8f;

	private readonly Regex fontPattern = new Regex(StringDecoder2.GetString(1580837080), RegexOptions.IgnoreCase | RegexOptions.Multiline);
	/// <summary>
	/// Size used for probe fonts in ResolveFontName and for mapped glyphs whose parent gives no
	/// size.
	/// </summary>
	private float defaultFontSize = 10;

	private string[] specialFontNames = new[] { StringDecoder2.GetString(1580837070) };

	/// <summary>
	/// Font bytes keyed by the requested name, filled by ResolveFontName and read by
	/// CreateTextBlock.
	/// </summary>
	private readonly Dictionary<string, byte[]> embeddedFonts = new Dictionary<string, byte[]>();
	/// <summary>
	/// Glyph sets keyed by family, filled by LoadGlyphSet, RenderText and RenderCatalogText and
	/// never cleared.
	/// </summary>
	private readonly Dictionary<string, GlyphCache3> glyphSets = new Dictionary<string, GlyphCache3>();
	private readonly Dictionary<string, string> fontNameMap = new Dictionary<string, string>();

	private string fallbackFontName = StringDecoder2.GetString(1580728209);
	private UriResolver uriResolver;
	private Uri baseUri;
	/// <summary>
	/// Horizontal pen for RenderMappedGlyph, independent of currentLeft.
	/// </summary>
	private float runningOffset;
	/// <summary>
	/// Shared pen position, set by ReadLayoutMetrics, moved by ApplyAlignment and advanced by every
	/// drawing path.
	/// </summary>
	private float currentLeft;
	private float currentTop;
	private FontSizeResolver sizeResolver;
	private TransformParser transformParser;
	private PathDrawer pathDrawer;
	private LazyParsedText parsedText;
}
