/*
 * Implements a text-showing operator over an EvalStack. An instance with no glyph string checks
 * six operands, reads them, builds a text matrix from the font matrix and the current point, and
 * pushes a new instance that holds the string and spacings. An instance with a string advances one
 * glyph per ThrowUnsupported call. It moves the current point by the advance plus per-glyph
 * spacing, adds extra spacing when the glyph equals charCode, and dispatches the next code,
 * returning true once the string is used up. The string, the position and four spacings round-trip
 * through ISerializable.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextRun6 : TextSegment4, ISerializable
{
	/// <summary>
	/// Character code that receives charExtraX and charExtraY on top of the normal spacing.
	/// </summary>
	private int charCode;

	/// <summary>
	/// Added to every glyph's advance.
	/// </summary>
	private double extraX;

	private double extraY;

	/// <summary>
	/// Added only for glyphs equal to charCode.
	/// </summary>
	private double charExtraX;

	private double charExtraY;

	public TextRun6(string text, int specialCode, double charSpacingX, double charSpacingY, double spacingX, double spacingY, float xScale, float yScale, int renderMode, TextRunBuilder2 builder)
		: base(text, xScale, yScale, renderMode, builder)
	{
		// Set to -1 so that the first call skips the translation and moves to glyph 0.
		ckli = -1;
		charCode = specialCode;
		charExtraX = charSpacingX;
		charExtraY = charSpacingY;
		extraX = spacingX;
		extraY = spacingY;
	}

	/// <summary>
	/// Reads exactly the seven keys that GetObjectData writes; the key lookups must stay paired, or
	/// GetValue throws on a missing key.
	/// </summary>
	public TextRun6(SerializationInfo info, StreamingContext context)
	{
		glyphCodes = (string)info.GetValue(StringTable5.Lookup(-844711529), typeof(string));
		ckli = (int)info.GetValue(StringTable5.Lookup(-844751518), typeof(int));
		charCode = (int)info.GetValue(StringTable5.Lookup(-845034848), typeof(int));
		extraX = (double)info.GetValue(StringTable5.Lookup(-845034878), typeof(double));
		extraY = (double)info.GetValue(StringTable5.Lookup(-844688679), typeof(double));
		charExtraX = (double)info.GetValue(StringTable5.Lookup(-844957284), typeof(double));
		charExtraY = (double)info.GetValue(StringTable5.Lookup(-844683427), typeof(double));
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue(StringTable5.Lookup(-844711529), glyphCodes, typeof(string));
		info.AddValue(StringTable5.Lookup(-844751518), ckli, typeof(int));
		info.AddValue(StringTable5.Lookup(-845034848), charCode, typeof(int));
		info.AddValue(StringTable5.Lookup(-845034878), extraX, typeof(double));
		info.AddValue(StringTable5.Lookup(-844688679), extraY, typeof(double));
		info.AddValue(StringTable5.Lookup(-844957284), charExtraX, typeof(double));
		info.AddValue(StringTable5.Lookup(-844683427), charExtraY, typeof(double));
	}

	public override string GetKind()
	{
		return StringTable5.Lookup(-845034826);
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		CanvasState2 canvas = stack.__n9ceaa4ac80af10b144b7e2f3();
		if (glyphCodes == null)
		{
			if (!stack.MatchesTypes(new Type[6]
			{
				typeof(ActionTypeBase),
				typeof(ActionTypeBase),
				typeof(IntegerValue),
				typeof(ActionTypeBase),
				typeof(ActionTypeBase),
				typeof(TextSegment6)
			}))
			{
				DocumentItem.ReportError(stack, new UnsupportedError());
				return true;
			}
			// With no current point the run cannot be placed, so an error is reported instead.
			PointF? pointF = canvas.GetCurrentPoint();
			if (!pointF.HasValue)
			{
				DocumentItem.ReportError(stack, new PlaceholderOperator());
				return true;
			}
			PointF value = pointF.Value;
			float x = (float)value.X;
			value = pointF.Value;
			float y = (float)value.Y;
			// Values are taken in this order: the string, the per-glyph extra y then x, the char
			// code, then the char-specific extra y then x.
			string text = stack.PeekAsArrayRef().GetString();
			double ay = stack.PeekAsStringValue().AsDouble();
			double ax = stack.PeekAsStringValue().AsDouble();
			int code = stack.PeekAsIntValue().GetInt();
			double cy = stack.PeekAsStringValue().AsDouble();
			double cx = stack.PeekAsStringValue().AsDouble();
			float[] array = canvas.__nfdba9b1932336ea9e0d8addd().__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).ToFloatArray();
			// Uses the first four font-matrix entries with the current point as the translation;
			// elements 0 and 3 become the run's x and y scale.
			Matrix matrix = new Matrix(array[0], array[1], array[2], array[3], x, y);
			float matrixScaleX = matrix.Elements[0];
			float matrixScaleY = matrix.Elements[3];
			int renderMode = canvas.__nfdba9b1932336ea9e0d8addd().GetDefaultInt();
			TextRunBuilder2 builder = null;
			// A TextRunBuilder2 is made only for render mode 0.
			if (renderMode == 0)
			{
				builder = new TextRunBuilder2(x, y, matrix);
			}
			stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
			((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new TextRun6(text, code, cx, cy, ax, ay, matrixScaleX, matrixScaleY, renderMode, builder));
			stack.PushDefaultTimestamp();
			canvas.__n892fece9082bb4022bf7ac5d(matrix);
			return false;
		}
		if (ckli >= 0)
		{
			// Computes the advance for the glyph at ckli as Start2 and Spacing from gfrr plus
			// extraX and extraY, plus charExtraX and charExtraY when the glyph is charCode. For
			// example, Start2 500, extraX 2 and a matching charExtraX 3 give 505.
			double dx = gfrr.Start2 + extraX;
			double dy = gfrr.Spacing + extraY;
			if (glyphCodes[ckli] == charCode)
			{
				dx += charExtraX;
				dy += charExtraY;
			}
			stack.__n9ceaa4ac80af10b144b7e2f3().Translate(dx, dy);
		}
		ckli++;
		// Past the last glyph, in mode 0 with collected runs, the builder is finished and
		// rendered. Otherwise the state is popped, and the run's end point, scaled by scaleX and
		// scaleY, is subtracted from the current point after PopNode and passed to the path.
		if (ckli >= glyphCodes.Length)
		{
			if (mode == 0 && gfrs.GetRuns() != null)
			{
				gfrs.Finish();
				RenderLines(stack, mode);
				gfrs = null;
			}
			else
			{
				PointF value2 = canvas.GetCurrentPoint().Value;
				stack.PopNode();
				PointF value3 = stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPoint().Value;
				stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd((float)((double)value3.X - (double)value2.X * scaleX), (float)((double)value3.Y - (double)value2.Y * scaleY));
			}
			return true;
		}
		// Dispatches the next code and returns false so that the run continues.
		int glyph = glyphCodes[ckli];
		DispatchCode(stack, glyph);
		return false;
	}

	/// <summary>
	/// Sums advances for a string without drawing it. Each code is mapped through the font's
	/// encoding, and a zero Start2 falls back to the widths dictionary. Width adds Start2 times the
	/// scale plus spacingX, height adds Spacing plus spacingY, and codes equal to specialCode also
	/// add the char spacing. Two glyphs of 250 at scale 1 with spacingX 1, one of them special with
	/// charSpacingX 4, give 506. Returns the joined delimiters and a rectangle at the origin, and
	/// overwrites gfrr along the way.
	/// </summary>
	private object[] MeasureText(ConfigSection section, string text, bool useDefault, double spacingX, double spacingY, int specialCode, double charSpacingX, double charSpacingY)
	{
		ValueList3 encoding = section.__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877449));
		ConfigSection widths = section.GetNode(StringTable5.Lookup(-844877348));
		TransformedFont font = ((FontReference2)(object)section.GetEntryByName(StringTable5.Lookup(-845041637))).__nfdba9b1932336ea9e0d8addd();
		float width = 0f;
		float height = 0f;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			int code = text[i];
			NamedKey key = encoding.GetString(code);
			gfrr = __n6a193750c029f1d7f2ceec8e(section, key, useDefault);
			if (gfrr.Start2 == 0f && widths.ContainsKey3(key))
			{
				gfrr = (TextSpan)widths.GetEntry(key);
			}
			float offset = 0f;
			float scale = 1f;
			// Descriptors reporting more than 2048 scale the advance by that value divided by
			// biio(); otherwise the scale stays 1.
			if (font.GetDescriptor().biih().crxp() > 2048)
			{
				scale = font.GetDescriptor().biih().crxp() / font.GetDescriptor().biio();
			}
			width += gfrr.Start2 * scale + offset + (float)spacingX;
			height += gfrr.Spacing + (float)spacingY;
			if (code == specialCode)
			{
				width += (float)charSpacingX;
				height += (float)charSpacingY;
			}
			stringBuilder.Append(gfrr.GetDelimiter());
		}
		return new object[2]
		{
			stringBuilder.ToString(),
			new RectangleF(0f, 0f, width, height)
		};
	}
}
