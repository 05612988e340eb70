/*
 * Holds the theme style references for a shape's line, fill, effect and font. The constructor
 * fills them with defaults chosen by whether the shape is a chart shape or, if not, by its auto
 * shape type. GetFont and GetLineWidth resolve those references against the workbook's theme, and
 * CopyFrom copies them between formats. When the shape passed in is null, all four references stay
 * null, so those methods need a non-null shape.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ShapeFormat2
{
	[FieldFlagAttribute]
	private Shape shape;

	internal NamedStringBuffer lineReference;

	internal NamedStringBuffer fontReference;

	internal Aspose.Cells.Font font;

	internal NamedStringBuffer fillReference;

	internal NamedStringBuffer effectReference;

	internal ShapeFormat2(Shape source)
	{
		shape = source;
		if (source is ChartShape)
		{
			InitChartDefaults();
		}
		else
		{
			InitShapeDefaults();
		}
	}

	/// <summary>
	/// Builds the font once and returns the cached instance afterwards, so later changes to
	/// fontReference do not reach it.
	/// </summary>
	internal Aspose.Cells.Font GetFont()
	{
		if (font != null)
		{
			return font;
		}
		font = new Aspose.Cells.Font(shape.ceja(), shape, true);
		if (fontReference != null)
		{
			Workbook workbook = shape.ceja().cjet();
			// The reference text picks the Major or Minor scheme when it matches one of two table
			// strings and None otherwise; the theme lookup asks for the major font only on the
			// first match.
			FontSchemeType fontSchemeType = FontSchemeType.None;
			string schemeName = fontReference.text;
			if (schemeName == StringTable.xjd(-301377713))
			{
				fontSchemeType = FontSchemeType.Major;
			}
			else if (schemeName == StringTable.xjd(-301378373))
			{
				fontSchemeType = FontSchemeType.Minor;
			}
			bool isMajor = fontReference.text == StringTable.xjd(-301377713);
			string text = workbook.cisw().propertyBag.aetp(workbook.Settings.Region, isMajor);
			if (text == null)
			{
				text = StringTable.xjd(-301378377);
			}
			font.cetl(text, fontReference.text != null, fontSchemeType);
			// This second call applies the resolved name again, so the theme name (or the default
			// when the theme has none) is what the font ends up with.
			font.cetl(text, fontReference.text != null, fontSchemeType);
			// A colour buffer, when present, is applied after the name.
			if (fontReference.buffer != null)
			{
				font.cfeq(fontReference.buffer);
			}
		}
		else
		{
			// Without a font reference the default name is used with no scheme.
			font.cetl(StringTable.xjd(-301378377), false, FontSchemeType.None);
		}
		return font;
	}

	internal int GetLineWidth()
	{
		// The reference text gives a 1-based index into the theme's line formats; 0 means no line
		// and returns 0.
		int index = EnumStringConverter.adbk(lineReference.text);
		if (index == 0)
		{
			return 0;
		}
		ColorTheme theme = shape.ceja().cjet().cisw();
		if (theme != null && theme.axly != null && index <= theme.GetLineFormats().Count)
		{
			LineFormat lineFormat = theme.GetLineFormats()[index - 1];
			if (lineFormat.cdua(LineFlag.Width))
			{
				return lineFormat.cduc();
			}
		}
		// Used when the theme has no such entry or the entry sets no width: index 1 gives 9525 and
		// any higher index gives 25400.
		if (index > 1)
		{
			return 25400;
		}
		return 9525;
	}

	/// <summary>
	/// Chart shapes get all four references with no colour set on their buffers.
	/// </summary>
	private void InitChartDefaults()
	{
		lineReference = new NamedStringBuffer(StringTable.xjd(-301355666));
		fillReference = new NamedStringBuffer(StringTable.xjd(-301355666));
		effectReference = new NamedStringBuffer(StringTable.xjd(-301355666));
		fontReference = new NamedStringBuffer(StringTable.xjd(-301378373));
	}

	private void InitShapeDefaults()
	{
		if (shape == null)
		{
			return;
		}
		switch (shape.AutoShapeType)
		{
		// Line-like shapes get theme colour 4 on line, fill and effect, and theme colour 1 on
		// font.
		case AutoShapeType.Arc:
		case AutoShapeType.Line:
		case AutoShapeType.StraightConnector:
		case AutoShapeType.LeftBracket:
		case AutoShapeType.RightBracket:
		case AutoShapeType.LeftBrace:
		case AutoShapeType.RightBrace:
		case AutoShapeType.DoubleBracket:
		case AutoShapeType.DoubleBrace:
		{
			lineReference = new NamedStringBuffer(StringTable.xjd(-301362082));
			lineReference.buffer.bfar(ColorType.Theme, 4);
			fillReference = new NamedStringBuffer(StringTable.xjd(-301355666));
			fillReference.buffer.bfar(ColorType.Theme, 4);
			effectReference = new NamedStringBuffer(StringTable.xjd(-301355666));
			effectReference.buffer.bfar(ColorType.Theme, 4);
			fontReference = new NamedStringBuffer(StringTable.xjd(-301378373));
			fontReference.buffer.bfar(ColorType.Theme, 1);
			break;
		}
		case AutoShapeType.Model3D:
			lineReference = new NamedStringBuffer(StringTable.xjd(-301355666));
			fillReference = new NamedStringBuffer(StringTable.xjd(-301355666));
			effectReference = new NamedStringBuffer(StringTable.xjd(-301355666));
			fontReference = new NamedStringBuffer(StringTable.xjd(-301378373));
			break;
		default:
			lineReference = new NamedStringBuffer(StringTable.xjd(-301377800));
			lineReference.buffer.bfar(ColorType.Theme, 4);
			// Other shapes also darken the line colour with a shade modifier.
			lineReference.buffer.bfbe().azok(new ColorModifier(SchemeColorKind.Shade, 50000));
			fillReference = new NamedStringBuffer(StringTable.xjd(-301362082));
			fillReference.buffer.bfar(ColorType.Theme, 4);
			effectReference = new NamedStringBuffer(StringTable.xjd(-301355666));
			effectReference.buffer.bfar(ColorType.Theme, 4);
			fontReference = new NamedStringBuffer(StringTable.xjd(-301378373));
			fontReference.buffer.bfar(ColorType.Theme, 1);
			break;
		}
	}

	internal void CopyFrom(ShapeFormat2 source, CopyOptions options)
	{
		// Only the four references are copied; the cached font and the shape stay as they are.
		lineReference.CopyFrom(source.lineReference);
		fontReference.CopyFrom(source.fontReference);
		fillReference.CopyFrom(source.fillReference);
		effectReference.CopyFrom(source.effectReference);
	}
}
