/*
 * Converts a font dictionary whose type entry is 3 or 32 into a rendered TextFont by building an
 * OpenType font program in memory. BuildFont drives the sequence: DetachGlyphs moves the glyph
 * table to a second key and leaves an empty table in its place, ComputeBounds and the matrix
 * rescaling settle the coordinate scale, and SetFontMetrics and AddGlyphs fill the font. The
 * emptied table is refilled by AddGlyphs with character code to glyph index entries. The scale
 * factor and the isBitmapFont and isScaled flags computed in BuildFont are passed to every later
 * step, which use them to choose units.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;

internal sealed class GlyphFontBuilder
{
    internal static readonly System.Collections.Generic.Dictionary<ushort, ushort> CodeMap = new System.Collections.Generic.Dictionary<ushort, ushort>();

	public static TextFont BuildFont(ConfigTable fontDictionary)
	{
	    double[] matrixValues;
		double[] fontMatrix;
        Matrix matrix;
        double methodThickness;
		string fontName;
		bool isBitmapFont;
		bool isScaled;
		OpenTypeFont fontProgram;

		// Only the two accepted type values pass; any other value, including a missing entry,
		// throws before the dictionary is modified.
		if (fontDictionary.GetInt(StringDecoder2.GetString(1580472787)) != 3 && fontDictionary.GetInt(StringDecoder2.GetString(1580472787)) != 32)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581236181));
		}
		// The string value is preferred, and the name value is used only when no string is stored
		// under the first key.
		fontName = fontDictionary.GetStringValue(StringDecoder2.GetString(1580571882));
		if (fontName == null)
		{
			fontName = fontDictionary.GetName(StringDecoder2.GetString(1580212172));
		}

		// This must run before the next two reads: afterwards the first key holds the fresh empty
		// table, used as the code table, and the second key holds the original glyphs.
		isBitmapFont = DetachGlyphs(fontDictionary);
		ConfigTable boundingBoxAccessor = fontDictionary.GetChildTable(StringDecoder2.GetString(1580572541));
		ConfigTable glyphTable = fontDictionary.GetChildTable(StringDecoder2.GetString(1580212034));
		ArrayNode arrayNode = fontDictionary.GetNode(StringDecoder2.GetString(1580571784));
		fontDictionary.GetChildTable(StringDecoder2.GetString(1580211329));
	    matrixValues = fontDictionary.GetNode(StringDecoder2.GetString(1580572494)).ToDoubleArray();
	    PageFlags embedSwitcher = (PageFlags)fontDictionary.GetElement(StringDecoder2.GetString(1580212074));
		fontMatrix = fontDictionary.GetNode(StringDecoder2.GetString(1580571861)).ToDoubleArray();
		double scaleRatio = 0.75;

		// Base scale from the matrix's vertical factor, for example 0.001 gives 2.048 font units
		// per glyph unit.
		methodThickness = Math.Abs(matrixValues[3]) * 2048.0;

		isScaled = false;
		// A zero upper corner means the bounds are missing, so ComputeBounds rewrites elements 2
		// and 3 from the glyphs themselves.
		if ((fontMatrix[2] == 0.0 || fontMatrix[3] == 0.0))
		{
            ComputeBounds(fontMatrix, glyphTable, isBitmapFont);

			// Oversized glyph extents are rescaled so the tallest glyph fits into 75 percent of
			// the 2048 unit em; for a height of 4096 the factor becomes 0.75 * 2048 / 4096 =
			// 0.375.
			if (fontMatrix[3] > 2048.0)
			{
				methodThickness = scaleRatio * 2048.0 / fontMatrix[3];
			    matrix = new Matrix((float) matrixValues[0], (float) matrixValues[1], (float) matrixValues[2], (float) matrixValues[3], (float) matrixValues[4], (float) matrixValues[5]);
			    // GDI+ Multiply prepends by default, so the 1/methodThickness scale is applied
			    // before the existing matrix.
			    matrix.Multiply(new Matrix(1f / (float) methodThickness, 0f, 0f, 1f / (float) methodThickness, 0f, 0f));
			    matrixValues[0] = matrix.Elements[0];
			    matrixValues[1] = matrix.Elements[1];
			    matrixValues[2] = matrix.Elements[2];
			    matrixValues[3] = matrix.Elements[3];
			    matrixValues[4] = matrix.Elements[4];
			    matrixValues[5] = matrix.Elements[5];
			        ArrayNode scaledMatrix = new ArrayNode(matrixValues, fontDictionary.IsEmpty());
				// The rescaled matrix replaces the stored entry, so later readers of the
				// dictionary see the same matrix used here.
				fontDictionary.SetEntry(StringDecoder2.GetString(1580572494), scaledMatrix);
				isScaled = true;
			}
		}

		// Swaps the corners so that element 0 is at most element 2 and element 1 is at most
		// element 3, for example [10, 0, -5, 800] becomes [-5, 0, 10, 800].
		if (fontMatrix[0] > fontMatrix[2])
		{
			double lowX = fontMatrix[0];
			fontMatrix[0] = fontMatrix[2];
			fontMatrix[2] = lowX;
		}

		if (fontMatrix[1] > fontMatrix[3])
		{
			double lowY = fontMatrix[1];
			fontMatrix[1] = fontMatrix[3];
			fontMatrix[3] = lowY;
		}

		fontProgram = CreateFontProgram(fontName);

        SetFontMetrics(fontProgram, fontDictionary, fontMatrix, methodThickness, isBitmapFont, isScaled);
        AddGlyphs(fontProgram, arrayNode, glyphTable, boundingBoxAccessor, embedSwitcher, methodThickness, isBitmapFont, isScaled);

		TextFont textFont = CreateTextFont(fontProgram, fontName);
		TextFont result = textFont;

		return result;
	}

	/// <summary>
	/// Creates an empty font program capped at 255 codes, using the font name as the author and as
	/// each of the name resources.
	/// </summary>
	private static OpenTypeFont CreateFontProgram(string name)
	{
		OpenTypeFont font = (OpenTypeFont)OpenTypeFont.Create();
		font.GetTables().GetCodeTable().SetMaxCode(255);
		font.SetAuthor(name);
		font.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.FamilyName, name);
		font.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.UniqueName, name);
		font.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.FullName, name);
		font.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.FamilyName, name);
		OpenTypeFont result = font;

		return result;
	}

	private static void SetFontMetrics(OpenTypeFont font, ConfigTable fontDictionary, double[] bounds, double scale, bool isBitmapFont, bool isScaled)
	{
		// Bitmap fonts that were not rescaled are in thousandths, so the scale is divided by 1000
		// before converting the bounds.
		double unitScale = scale;
		if (isBitmapFont && !isScaled)
		{
			unitScale /= 1000.0;
		}
		double ascent = bounds[3] * unitScale;
		double descent = bounds[1] * unitScale;
		font.FontSet().SetUnitsPerEm(2048u);
		font.FontSet().SetX(ascent);
		font.FontSet().SetWidth(descent);
		font.FontSet().SetY(ascent);
		font.FontSet().SetHeight(descent);
		// The unsigned casts truncate; the descender is stored as a magnitude because the lower
		// bound is usually negative.
		font.GetTables().GetHorizontalHeader().SetAscender((ushort)ascent);
		font.GetTables().GetHorizontalHeader().SetDescender((ushort)Math.Abs(descent));
		font.GetTables().GetHeader().SetMinX((short)(bounds[0] * unitScale));
		font.GetTables().GetHeader().SetMaxX((short)(bounds[2] * unitScale));
		font.GetTables().GetHeader().SetMinY((short)(bounds[1] * unitScale));
		font.GetTables().GetHeader().SetMaxY((short)(bounds[3] * unitScale));
	}

	/// <summary>
	/// Rebuilds the glyph table from scratch, with the default or marker glyph first, then one
	/// glyph per distinct code that CreateGlyph can build, and records each code's glyph index in
	/// codeTable.
	/// </summary>
	private static void AddGlyphs(OpenTypeFont font, ArrayNode arrayNode, ConfigTable glyphs, ConfigTable codeTable, PageFlags flags, double scale, bool isBitmapFont, bool isScaled)
	{
		ushort width;
		BoundingBox2 bounds;
		ShapeContainer defaultGlyph;
	    System.Collections.Generic.SortedDictionary<string, string> addedCodes = new System.Collections.Generic.SortedDictionary<string, string>();
		defaultGlyph = CreateDefaultGlyph(arrayNode, glyphs, font, scale, isBitmapFont);
		bool isMissing = defaultGlyph == null;
	    ShapeContainer glyph;
	    ushort glyphIndex;
	    // Without a default glyph, a marker box is sized from the font fill bounds: width is maxX
	    // minus 1, capped at GetZOrder, and 600 when that gives 0; height is maxY minus 1, or
	    // GetZOrder when maxY is not positive.
	    if (isMissing)
		{
			bounds = font.FontSet().GetFill();
		    IShapeStyle fontSet = font.FontSet();
		    width = (ushort)((bounds.GetMaxX() > 0.0) ? ((ushort)(bounds.GetMaxX() - 1.0)) : 0);
			if (width > fontSet.GetZOrder())
			{

				width = (ushort)fontSet.GetZOrder();
			}
			if (width == 0)
			{
				width = 600;
			}
		    ushort height = (ushort)((bounds.GetMaxY() > 0.0) ? ((ushort)(bounds.GetMaxY() - 1.0)) : ((ushort)fontSet.GetZOrder()));
			defaultGlyph = GeometryBuilder.CreateMarkerShape(width, height);
		}
		// Clearing first makes the default glyph the first record, which the fixed entry below
		// maps to index 0.
		font.GetTables().GetGlyphTable().Clear();
		font.AddGlyphRecord(defaultGlyph);

		codeTable.SetEntry(new StringLiteral(StringDecoder2.GetString(1580668227)), new IntegerValue6(0));

		foreach (ProtocolMessage current in glyphs.GetEntries().GetKeys())
		{
			// Keys are cast to integer values, so every key in the glyph table must be an integer
			// code.
			int code = ((IntegerValue6)current).GetIntValue();
			StringLiteral codeKey = new StringLiteral(code.ToString());
		    // Duplicates are detected by the code's decimal text, so only the first glyph built
		    // for a code is added.
		    if (addedCodes.ContainsKey(codeKey.GetText()))
			{
				continue;
			}
		    glyph = CreateGlyph(code, font, glyphs, scale, isBitmapFont, isScaled);
			// Codes with no symbol or an unsupported symbol type are skipped and get no mapping.
			if (glyph == null)
			{
				continue;
			}
			glyphIndex = font.AddGlyphRecord(glyph);
			font.Encoding().AddMapping(glyphIndex, (ushort)code);
			codeTable.SetEntry(codeKey, new IntegerValue6((int)glyphIndex));
			addedCodes.Add(codeKey.GetText(), codeKey.GetText());
			// Any control code from 1 to 31, or 127, sets the header flag on the font's flags.
			if ((code > 0 && code < 32) || code == 127)
			{
				flags.SetShowHeader(true);
			}
		}
	}

	private static ShapeContainer CreateDefaultGlyph(ArrayNode arrayNode, ConfigTable glyphs, OpenTypeFont font, double scale, bool isBitmapFont)
	{
		ShapeContainer result = null;
	    return result;
	}

	/// <summary>
	/// Returns null when the code has no symbol or the symbol is neither a bitmap nor an outline
	/// glyph; otherwise returns a shape with its metrics and outline set.
	/// </summary>
	private static ShapeContainer CreateGlyph(int code, OpenTypeFont font, ConfigTable glyphs, double scale, bool isBitmapFont, bool isScaled)
	{
		SymbolItem symbol = (SymbolItem)glyphs.GetElement(code);
		ShapeContainer result;
		if (symbol == null)
		{
			result = null;
		}
		else
		{
			ShapeContainer shape = new ShapeContainer();
			double unitScale = 1.0;
			if (isScaled)
			{
				// Rescaled fonts already have glyph units divided down, so metrics are multiplied
				// back by the 2048 unit em.
				unitScale = 2048.0;
			}
		    // An outline glyph with all zero metrics takes its box from the font's fill bounds
		    // instead of its own values.
		    if (symbol.Left == 0f && (symbol.Advance == 0f || symbol.Right == 0f) && symbol.Top == 0f && (symbol.Baseline == 0f || symbol.Bottom == 0f) && !isBitmapFont)
			{
			    BoundingBox2 bounds = font.FontSet().GetFill();
				shape.SetLeft(bounds.GetMinX() * scale);
				shape.SetOffsetX((bounds.GetMaxX() - bounds.GetMinX()) * scale);
				shape.SetTop(bounds.GetMinY() * scale);
				shape.SetOffsetY((bounds.GetMaxY() - bounds.GetMinY()) * scale);
			}
			else
			{
				shape.SetLeft(symbol.GetBlue() * Math.Abs(scale) * unitScale);
				shape.SetOffsetX(symbol.GetRed() * Math.Abs(scale) * unitScale);
				shape.SetTop(symbol.Top * Math.Abs(scale) * unitScale);
				shape.SetOffsetY(symbol.Baseline * Math.Abs(scale) * unitScale);
			}
			if (symbol.IsBitmap())
			{
				// The transform's diagonal is divided out so bitmap pixels map to font units, for
				// example unitScale 1, scale 2.048 and a transform x factor of 0.001 give 2048
				// units per pixel.
				double sx = unitScale * scale / symbol.GetTransform().Elements[0];
				double sy = unitScale * scale / symbol.GetTransform().Elements[3];
				byte[] buffer = BitmapPacker.ToBitPackedBytes(symbol.GetImage());
                new FontCatalog4.FontMetricsEntry(code, 0, 0, (short)(symbol.GetImage()).Width, (short)(symbol.GetImage()).Height, (short)(symbol.Left + symbol.GetTransform().Elements[4]), (short)symbol.GetTransform().Elements[5], 0, buffer);
				BitmapOutlineTracer tracer = new BitmapOutlineTracer(shape, sx, sy);
				// The bitmap is traced at its left edge plus the transform's x offset and at the
				// transform's y offset, both truncated to short.
				tracer.BuildOutline(symbol.GetImage(), (short)(symbol.Left + symbol.GetTransform().Elements[4]), (short)symbol.GetTransform().Elements[5]);
				shape.GetBounds();
				tracer.GetPath().GetBounds();
				result = shape;
			}
			else if (symbol is FontGlyph)
			{
				FontGlyph outlineGlyph = (FontGlyph)symbol;
				if (outlineGlyph.GetOutline() != null)
				{
					AddOutline(shape, outlineGlyph, scale);
				}
				result = shape;
			}
			else
			{
				result = null;
			}
		}
		return result;

	}

	private static void AddOutline(ShapeContainer shape, FontGlyph glyph, double scale)
	{
        // The outline is cloned so scaling does not change the glyph's own path; both the clone
        // and the matrix are disposed after flattening.
        using (GraphicsPath graphicsPath = (GraphicsPath)glyph.GetOutline().GetPath().Clone())
        using (Matrix scaleMatrix = new Matrix((float)scale, 0f, 0f, (float)scale, 0f, 0f))
        {
		graphicsPath.Transform(scaleMatrix);
		GeometryBuilder builder = new GeometryBuilder(shape);
		builder.Flatten(graphicsPath);
        }
	}

	/// <summary>
	/// Only the style parsed from the name is passed to the renderer, at size 1.
	/// </summary>
	private static TextFont CreateTextFont(OpenTypeFont font, string name)
	{
		object[] parts = FontSubsetter3.ParseFontSpec(name);
		string familyName = (string) parts[0];
		FontStyle style = (FontStyle) parts[1];
		string styleName = (string) parts[2];
		TextFont rendered = FontSubsetter3.RenderFont(font, 1f, style, null, false, false);
		TextFont result = rendered;

		return result;
	}

	/// <summary>
	/// Returns true for a bitmap font: the symbol checked is the second table entry if there is
	/// one, otherwise the first, and an empty table counts as bitmap.
	/// </summary>
	private static bool DetachGlyphs(ConfigTable fontDictionary)
	{
		ConfigTable glyphTable = fontDictionary.GetChildTable(StringDecoder2.GetString(1580572541));
		fontDictionary.SetEntry(StringDecoder2.GetString(1580212034), glyphTable);
		fontDictionary.SetEntry(StringDecoder2.GetString(1580572541), new ConfigTable(glyphTable.IsEmpty()));
		System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<ProtocolMessage, ProtocolMessage>> enumerator = glyphTable.entries.GetEnumerator();
		SymbolItem symbol = null;
		bool result;
		if (enumerator.MoveNext())
		{
			symbol = (SymbolItem)enumerator.Current.Value;
		}
		if (enumerator.MoveNext())
		{
			symbol = (SymbolItem)enumerator.Current.Value;
		}
		if (symbol == null)
		{
			result = true;
		}
		else if (symbol.IsBitmap())
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Writes only the upper corner, elements 2 and 3, as the largest glyph extents found; elements
	/// 0 and 1 are left as they were.
	/// </summary>
	private static void ComputeBounds(double[] bounds, ConfigTable glyphs, bool isBitmapFont)
	{
		double minX = 32767.0;
		double minY = -32768.0;
		double maxX = 0.0;
		double maxY = 0.0;
		foreach (ProtocolMessage current in glyphs.GetEntries().GetKeys())
		{
			SymbolItem symbol = (SymbolItem)glyphs.GetElement(current);
			// Outline glyphs also get their Left, Top, Right, Bottom and Advance overwritten with
			// the outline's bounds, which later metric calculations read.
			if (symbol is FontGlyph && !isBitmapFont)
			{
				FontGlyph outlineGlyph = (FontGlyph)symbol;
				if (outlineGlyph.GetOutline() != null)
				{
					RectangleF rectangleF = outlineGlyph.GetOutline().GetBounds();
					outlineGlyph.Left = rectangleF.Left;
					outlineGlyph.Top = rectangleF.Top;
					outlineGlyph.Right = rectangleF.Right;
					outlineGlyph.Bottom = rectangleF.Bottom;
					outlineGlyph.Advance = rectangleF.Right;
					if (maxX < (double)rectangleF.Right)
					{
						maxX = (double)rectangleF.Right;
					}
					if (maxY < (double)rectangleF.Bottom)
					{
						maxY = (double)rectangleF.Bottom;
					}
				}
			}
			else
			{
				// Bitmaps one pixel wide or tall are ignored when measuring.
				if ((symbol.GetImage().Width <= 1 || symbol.GetImage().Height <= 1))
				{
					continue;
				}
				// Pixel sizes are converted to the 2048 unit em through the transform's diagonal;
				// for an x factor of 0.5 each pixel spans 4096 units.
				double scaleX = 2048.0 / Math.Abs(symbol.GetTransform().Elements[0]);
				double scaleY = 2048.0 / Math.Abs(symbol.GetTransform().Elements[3]);
				double left = (float)(symbol.Left * scaleX);
				double top = (float)(symbol.Top * scaleX);
				double width = (float)(symbol.GetImage().Width * scaleX);
				double height = (float)(symbol.GetImage().Height * scaleY);
				if (left < minX)
				{
					minX = left;
				}
				if (top < minY)
				{
					minY = top;
				}
				if (maxX < width)
				{
					maxX = width;
				}
				if (maxY < height)
				{
					maxY = height;
				}
			}
		}
		bounds[2] = maxX;
		bounds[3] = maxY;
	}
}
