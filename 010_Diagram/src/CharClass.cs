/*
 * Turns diagram style data into rendering objects: fills (solid, hatch, gradient, or a texture
 * rendered from a master shape), line styles with dash patterns, colors parsed from text, text
 * measurers chosen from a character's font settings, layer-based visibility checks and a
 * background grid drawing. Every member is static. The shared defaultColors palette, filled once
 * by the static constructor, is used by both color parsers whenever the caller's collection is
 * empty. Gradient and pattern fills are handed to GradientFillBuilder, and each text run asks the
 * current font configuration for a TextMeasurer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class CharClass
{
	/// <summary>
	/// Fallback palette for ParseColor and ParseIndexedColor when the caller's collection has no
	/// entries; built once and shared by all calls.
	/// </summary>
	private static ColorEntryCollection defaultColors;

	static CharClass()
	{
		defaultColors = new ColorEntryCollection(null);
		DiagramTemplate.AddColorEntries(defaultColors);
	}

	/// <summary>
	/// Returns null whenever nothing should be painted. An enabled gradient wins over the fill type
	/// code; otherwise code 1 is solid, 2 to 24 hatch, 25 to 30, 31 to 35 and 36 to 40 go to
	/// different GradientFillBuilder methods, 254 is a texture from a master, and any other code
	/// gives null.
	/// </summary>
	public static MarkupNode CreateFill(ShadowStyle style, ShapeView view)
	{
		int fillType = style.ArgbOverride();
		GradientFill gradientFill = style.Gradient();
		// The gradient must be non-empty, have at least one stop and be explicitly enabled; then
		// it takes priority over any fill type code.
		if (gradientFill != null && !gradientFill.IsEmpty() && gradientFill.GradientStops.Count > 0 && gradientFill.GradientEnabled.Value == BOOL.True)
		{
			return GradientFillBuilder.BuildGradientFill(style, view);
		}
		if (fillType == 1)
		{
			// A fully transparent shadow color gives no fill at all rather than an invisible
			// brush.
			if (style.ShadowColor().A == 0)
			{
				return null;
			}
			return new SolidFillShape(ArgbColor.FromColor(style.ShadowColor()));
		}
		// The shadow color becomes the hatch foreground and the secondary color its background.
		if (fillType > 1 && fillType < 25)
		{
			return CreateHatchBrush(fillType, ArgbColor.FromColor(style.ShadowColor()), ArgbColor.FromColor(style.ShadowSecondaryColor()));
		}
		if (fillType >= 25 && fillType < 31)
		{
			RectangleF rectangleF = style.Bounds();
			// Width and height are rounded to two decimals before the zero test, so a width of
			// 0.004 rounds to 0.0 and the fill is skipped.
			if (Math.Round((double)rectangleF.Width, 2) != 0.0)
			{
				rectangleF = style.Bounds();
				if (Math.Round((double)rectangleF.Height, 2) != 0.0)
				{
					return GradientFillBuilder.CreateFillBrush(style, view, true);
				}
			}
			return null;
		}
		// Besides non-zero bounds, this range and 31 to 35 also require OffsetX to differ from
		// exactly 1.0. The ranges do not overlap, so the order of these tests does not matter.
		if (fillType <= 40 && fillType >= 36)
		{
			RectangleF rectangleF = style.Bounds();
			if (Math.Round((double)rectangleF.Width, 2) != 0.0)
			{
				rectangleF = style.Bounds();
				if (Math.Round((double)rectangleF.Height, 2) != 0.0 && style.OffsetX() != 1.0)
				{
					return GradientFillBuilder.BuildFill(style, view, true);
				}
			}
			return null;
		}
		if (fillType >= 31 && fillType <= 35)
		{
			RectangleF rectangleF = style.Bounds();
			if (Math.Round((double)rectangleF.Width, 2) != 0.0 && Math.Round((double)style.Bounds().Height, 2) != 0.0 && style.OffsetX() != 1.0)
			{
				return GradientFillBuilder.BuildLinearFill(style, view, true);
			}
			return null;
		}
		// Pattern fill: the master named by ShadowName is rendered to PNG and used as a texture
		// brush.
		if (fillType == 254)
		{
			Master masterByName = view.GetShape().Diagram.Masters.GetMasterByName(style.ShadowName());
			// Starts from the master's first shape; if it is a guide, the loop keeps the last
			// non-guide shape in the collection, or the guide itself if there is none.
			if (masterByName != null && masterByName.Shapes[0] != null)
			{
				Shape shape = masterByName.Shapes[0];
				if (shape.Type == TypeValue.Guide)
				{
					foreach (Shape item in masterByName.Shapes)
					{
						if (item.Type != TypeValue.Guide)
						{
							shape = item;
						}
					}
				}
				MemoryStream memoryStream = new MemoryStream();
				// The document's first two palette colors are swapped for the style's secondary
				// and primary colors so the master renders in them; both are put back on the early
				// return and after rendering.
				Color savedColor0 = shape.Diagram.Colors[0].Color;
				Color savedColor1 = shape.Diagram.Colors[1].Color;
				style.ShadowSecondaryColor();
				shape.Diagram.Colors[0].Color = style.ShadowSecondaryColor();
				style.ShadowColor();
				shape.Diagram.Colors[1].Color = style.ShadowColor();
				// Without an explicit width and height there is nothing to scale the texture to,
				// so no fill is produced.
				if (shape.XForm.Width.IsDefault || shape.XForm.Height.IsDefault)
				{
					shape.Diagram.Colors[0].Color = savedColor0;
					shape.Diagram.Colors[1].Color = savedColor1;
					return null;
				}
				shape.RenderToStream(memoryStream, new ImageSaveOptions(SaveFileFormat.Png));
				shape.Diagram.Colors[0].Color = savedColor0;
				shape.Diagram.Colors[1].Color = savedColor1;
				double width = shape.XForm.Width.Value;
				double height = shape.XForm.Height.Value;
				System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream);
				// Pixels divided by 72 give the scale used below: for a shape width of 1.0 and an
				// image 144 pixels wide, scaleX is 2 and the texture is scaled by 0.5.
				float scaleX = (float)image.Width / 72f;
				float scaleY = (float)image.Height / 72f;
				// The image is loaded only to read its pixel size; the texture keeps the PNG bytes
				// themselves.
				image.Dispose();
				TextureBrushSettings textureBrush = new TextureBrushSettings(memoryStream.ToArray());
				// Scaling is skipped when either size is zero, which would otherwise divide the
				// pattern to nothing.
				if (width != 0.0 && height != 0.0)
				{
					textureBrush.GetTransform().Scale((float)width / scaleX, (float)height / scaleY);
				}
				// The flip mirrors the texture in y, and the appended translation by height times
				// 72 moves it back into place; a height of 2 shifts it by 144.
				textureBrush.GetTransform().FlipVertical();
				textureBrush.GetTransform().Translate(0f, (float)height * 72f, MatrixOrder.Append);
				return textureBrush;
			}
			return null;
		}
		return null;
	}

	private static HatchBrushInfo CreateHatchBrush(int pattern, ArgbColor foreColor, ArgbColor backColor)
	{
		HatchStyle hatchStyle = GetHatchStyle(pattern);
		return new HatchBrushInfo(hatchStyle, foreColor, backColor);
	}

	/// <summary>
	/// Several codes share a style: 2, 15 and 21 all give LightUpwardDiagonal, and 16 and 22 give
	/// LightDownwardDiagonal. Any code outside 2 to 24 gives Cross.
	/// </summary>
	private static HatchStyle GetHatchStyle(int pattern)
	{
		switch (pattern)
		{
		case 2:
			return HatchStyle.LightUpwardDiagonal;
		case 3:
			return HatchStyle.Cross;
		case 4:
			return HatchStyle.OutlinedDiamond;
		case 5:
			return HatchStyle.DarkUpwardDiagonal;
		case 6:
			return HatchStyle.Horizontal;
		case 7:
			return HatchStyle.Vertical;
		case 8:
			return HatchStyle.Percent80;
		case 9:
			return HatchStyle.Percent70;
		case 10:
			return HatchStyle.Percent30;
		case 11:
			return HatchStyle.Percent20;
		case 12:
			return HatchStyle.Percent10;
		case 13:
			return HatchStyle.DarkHorizontal;
		case 14:
			return HatchStyle.DarkVertical;
		case 15:
			return HatchStyle.LightUpwardDiagonal;
		case 16:
			return HatchStyle.LightDownwardDiagonal;
		case 17:
			return HatchStyle.SmallCheckerBoard;
		case 18:
			return HatchStyle.Trellis;
		case 19:
			return HatchStyle.LightHorizontal;
		case 20:
			return HatchStyle.LightVertical;
		case 21:
			return HatchStyle.LightUpwardDiagonal;
		case 22:
			return HatchStyle.LightDownwardDiagonal;
		case 23:
			return HatchStyle.SmallGrid;
		case 24:
			return HatchStyle.SolidDiamond;
		default:
			return HatchStyle.Cross;
		}
	}

	/// <summary>
	/// Line type 0 or int.MinValue means no line and returns null. Otherwise the pen width comes
	/// from Thickness, the dashes from the line type, and both ends get flat caps when the dash cap
	/// is Flat, round caps otherwise.
	/// </summary>
	public static LineStyle2 CreateLine(ArrowEndSpec spec)
	{
		if (spec.LineType() == 0 || spec.LineType() == int.MinValue)
		{
			return null;
		}
		LineStyle2 lineStyle = new LineStyle2(ArgbColor.FromColor(spec.Color()), (float)spec.Thickness());
		ApplyDashPattern(lineStyle, spec.LineType());
		lineStyle.SetAlignment(spec.LineType());
		lineStyle.SetDashCap(spec.Cap());
		lineStyle.SetEndCap((spec.Cap() == System.Drawing.Drawing2D.DashCap.Flat) ? System.Drawing.Drawing2D.LineCap.Flat : System.Drawing.Drawing2D.LineCap.Round);
		lineStyle.SetStartCap(lineStyle.GetEndCap());
		lineStyle.SetLineJoin(spec.Join());
		return lineStyle;
	}

	/// <summary>
	/// Sets Custom first so each case only has to supply the pattern; unknown types and a
	/// zero-width type 2 fall back to Solid. Types 2, 15, 19 and 23 scale their dashes by width
	/// times 72; for example type 2 at width 1/72 gives 7 on and 5 off. All other types use fixed
	/// lengths.
	/// </summary>
	private static void ApplyDashPattern(LineStyle2 lineStyle, int pattern)
	{
		lineStyle.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Custom);
		switch (pattern)
		{
		case 2:
			if (lineStyle.GetWidth() != 0.0)
			{
				lineStyle.SetDashPattern(new float[] { 7f * lineStyle.GetWidth() * 72f, 5f * lineStyle.GetWidth() * 72f });
			}
			else
			{
				lineStyle.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
			}
			break;
		case 3:
			lineStyle.SetDashPattern(new float[] { 1f, 4f });
			break;
		case 4:
			lineStyle.SetDashPattern(new float[] { 7f, 3f, 1f, 3f });
			break;
		case 5:
			lineStyle.SetDashPattern(new float[] { 7f, 3f, 1f, 3f, 1f, 3f });
			break;
		case 6:
			lineStyle.SetDashPattern(new float[] { 7f, 3f, 7f, 3f, 1f, 3f });
			break;
		case 7:
			lineStyle.SetDashPattern(new float[] { 20f, 3f, 7f, 3f });
			break;
		case 8:
			lineStyle.SetDashPattern(new float[] { 20f, 3f, 7f, 3f, 7f, 3f });
			break;
		case 9:
			lineStyle.SetDashPattern(new float[] { 4f, 3f });
			break;
		case 10:
			lineStyle.SetDashPattern(new float[] { 1f, 2f });
			break;
		case 11:
			lineStyle.SetDashPattern(new float[] { 3.5f, 2f, 1f, 2f });
			break;
		case 12:
			lineStyle.SetDashPattern(new float[] { 3.5f, 2f, 1f, 2f, 1f, 2f });
			break;
		case 13:
			lineStyle.SetDashPattern(new float[] { 3.5f, 2f, 3.5f, 2f, 1f, 2f });
			break;
		case 14:
			lineStyle.SetDashPattern(new float[] { 10f, 2f, 3.5f, 2f });
			break;
		case 15:
			lineStyle.SetDashPattern(new float[] { 9f * lineStyle.GetWidth() * 72f, 3f * lineStyle.GetWidth() * 72f, 3f * lineStyle.GetWidth() * 72f, 3f * lineStyle.GetWidth() * 72f, 3f * lineStyle.GetWidth() * 72f, 3f * lineStyle.GetWidth() * 72f });
			break;
		case 16:
			lineStyle.SetDashPattern(new float[] { 15f, 6f });
			break;
		case 17:
			lineStyle.SetDashPattern(new float[] { 1f, 8f });
			break;
		case 18:
			lineStyle.SetDashPattern(new float[] { 15f, 6f, 1f, 6f });
			break;
		case 19:
			// This pattern includes zero-length dashes between its gaps.
			lineStyle.SetDashPattern(new float[] { 15f * lineStyle.GetWidth() * 72f, 9f * lineStyle.GetWidth() * 72f, 0f, 9f * lineStyle.GetWidth() * 72f, 0f, 9f * lineStyle.GetWidth() * 72f });
			break;
		case 20:
			lineStyle.SetDashPattern(new float[] { 15f, 6f, 15f, 6f, 1f, 6f });
			break;
		case 21:
			lineStyle.SetDashPattern(new float[] { 40f, 6f, 15f, 6f });
			break;
		case 22:
			lineStyle.SetDashPattern(new float[] { 40f, 6f, 15f, 6f, 15f, 6f });
			break;
		case 23:
			// Width times 72 above 1 gives a dash of that length and a gap twice as long, so width
			// 2/72 gives 2 on and 4 off; thinner lines use 2 on and 1.5 off.
			if (lineStyle.GetWidth() != 0.0 && (double)(lineStyle.GetWidth() * 72f) > 1.0)
			{
				lineStyle.SetDashPattern(new float[] { lineStyle.GetWidth() * 72f, 2f * lineStyle.GetWidth() * 72f });
			}
			else
			{
				lineStyle.SetDashPattern(new float[] { 2f, 1.5f });
			}
			break;
		default:
			lineStyle.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
			break;
		}
	}

	/// <summary>
	/// Tried in order: text matching the string-table pattern is read as an HTML color; numeric
	/// text is a palette entry looked up by FindByIndex, Color.Empty if absent; one string-table
	/// value maps to a fixed HTML color; any other text is resolved as a color name. Null or empty
	/// text gives Color.Empty.
	/// </summary>
	public static Color ParseColor(string colorText, ColorEntryCollection colors)
	{
		ColorEntryCollection colorEntryCollection = ((colors.Count > 0) ? colors : defaultColors);
		// The pattern is compiled anew on every call.
		Regex regex = new Regex(StringTable.GetString2(-231284962));
		Match match = regex.Match(colorText ?? string.Empty);
		if (match.Success)
		{
			return ColorTranslator.FromHtml(colorText);
		}
		if (colorText != null && colorText != string.Empty)
		{
			if (DataConversionHelper.IsNumericString(colorText))
			{
				int index = int.Parse(colorText);
				ColorEntry colorEntry = colorEntryCollection.FindByIndex(index);
				if (colorEntry != null)
				{
					return colorEntry.Color;
				}
				return Color.Empty;
			}
			if (colorText != StringTable.GetString2(-231423256))
			{
				return DiagramHelpers.ColorFromName(colorText);
			}
			return ColorTranslator.FromHtml(StringTable.GetString2(-231428995));
		}
		return Color.Empty;
	}

	/// <summary>
	/// Unlike ParseColor, numeric text is a 1-based position in the collection, so "3" reads the
	/// element at index 2, and a position out of range gives Color.Empty. Text that is neither
	/// numeric nor matches the pattern also gives Color.Empty, as names are not resolved here.
	/// </summary>
	public static Color ParseIndexedColor(string colorText, ColorEntryCollection colors)
	{
		ColorEntryCollection colorEntryCollection = ((colors.Count > 0) ? colors : defaultColors);
		Regex regex = new Regex(StringTable.GetString2(-231284962));
		Match match = regex.Match(colorText ?? string.Empty);
		if (match.Success)
		{
			return ColorTranslator.FromHtml(colorText);
		}
		if (colorText != null && colorText != string.Empty && DataConversionHelper.IsNumericString(colorText))
		{
			int index = int.Parse(colorText);
			if (!colorEntryCollection.IsValidIndex(index - 1))
			{
				return Color.Empty;
			}
			return colorEntryCollection[index - 1].Color;
		}
		return Color.Empty;
	}

	/// <summary>
	/// Strips three string-table substrings, then splits the rest on commas. Exactly three parts
	/// are read as red, green and blue, each of which must be an integer from 0 to 255; each
	/// channel is formatted by ValueFormatter and the joined result is placed in a string-table
	/// template. Any other part count gives an empty string.
	/// </summary>
	public static string ToHexColor(string rgbText)
	{
		string text = rgbText.Replace(StringTable.GetString2(-231417474), string.Empty).Replace(StringTable.GetString2(-231417482), string.Empty).Replace(StringTable.GetString2(-231423650), string.Empty);
		char[] separator = new char[1] { ',' };
		string[] parts = text.Split(separator);
		if (parts.Length == 3)
		{
			Color color = Color.FromArgb(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));
			string hex = ValueFormatter.FormatIntStyleThree(color.R) + ValueFormatter.FormatIntStyleThree(color.G) + ValueFormatter.FormatIntStyleThree(color.B);
			return string.Format(StringTable.GetString2(-231368308), hex);
		}
		return string.Empty;
	}

	/// <summary>
	/// The font is picked in this order: one string-table font name is replaced by another font
	/// looked up by name; names that SymbolConverter flags are looked up as they are; a set Asian
	/// font outside the codes 309, 124, 7, 4 and 5, or LangID 2052, uses the Asian font; otherwise
	/// the regular font index is used.
	/// </summary>
	public static TextMeasurer CreateTextRun(Aspose.Diagram.Char character, FontCollection fonts, float fontSize, string text, IWarningCallback warningCallback)
	{
		Aspose.Diagram.Font font = null;
		TextMeasurer measurer = null;
		if (character.FontName.Value == StringTable.GetString2(-231417702))
		{
			font = fonts.GetFontByName(StringTable.GetString2(-231423235));
		}
		else if (SymbolConverter.ContainsSpecialChars(character.FontName.Value))
		{
			font = fonts.GetFontByName(character.FontName.Value);
		}
		else if ((character.AsianFont.Value > 0 && character.AsianFont.Value != 309 && character.AsianFont.Value != 124 && character.AsianFont.Value != 7 && character.AsianFont.Value != 4 && character.AsianFont.Value != 5) || character.LangID.Value == 2052)
		{
			font = fonts.GetFont(character.AsianFont.Value);
		}
		else
		{
			font = fonts.GetFont(character.Font.Value);
		}
		// When no font resolved, the raw FontName is tried unless it is empty or the special name;
		// failing that, an empty name leaves the choice to the font configuration.
		if (font != null)
		{
			measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(font.Name, fontSize, GetFontStyle(character), text, warningCallback);
		}
		else if (character.FontName.Value.Length > 0 && character.FontName.Value != StringTable.GetString2(-231417702))
		{
			measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(character.FontName.Value, fontSize, GetFontStyle(character), text, warningCallback);
		}
		else
		{
			measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(string.Empty, fontSize, GetFontStyle(character), text, warningCallback);
		}
		// For LangID 1037, 2057 or 1025 with a complex-script font set, a visible first measurer
		// is replaced by one built on that font, or on an empty name if the index does not
		// resolve.
		if (measurer.IsVisible() && (character.LangID.Value == 1037 || character.LangID.Value == 2057 || character.LangID.Value == 1025) && character.ComplexScriptFont.Value > 0)
		{
			font = fonts.GetFont(character.ComplexScriptFont.Value);
			if (font != null)
			{
				measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(font.Name, fontSize, GetFontStyle(character), text, warningCallback);
			}
			else
			{
				measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(string.Empty, fontSize, GetFontStyle(character), text, warningCallback);
			}
		}
		// Capitalization is applied last, so it holds for whichever measurer was kept.
		if (!character.Case.IsUndefined() && measurer != null)
		{
			measurer.SetCapitalization(character.Case);
		}
		return measurer;
	}

	/// <summary>
	/// Looks up the font by name first, with the same special-name substitution as CreateTextRun,
	/// then by font index. If the resulting font is substituted, an Asian-font run is tried, and a
	/// complex-script run only when the Asian run is missing or also substituted; a non-null
	/// complex-script run is used even if it is substituted. The retries pass no warning callback,
	/// so only the first attempt reports warnings.
	/// </summary>
	public static TextMeasurer CreateFallbackTextRun(Aspose.Diagram.Char character, FontCollection fonts, float fontSize, string text, IWarningCallback warningCallback)
	{
		Aspose.Diagram.Font font = ((character.FontName.Value == StringTable.GetString2(-231417702)) ? fonts.GetFontByName(StringTable.GetString2(-231423235)) : fonts.GetFontByName(character.FontName.Value));
		if (font == null)
		{
			font = fonts.GetFont(character.Font.Value);
		}
		TextMeasurer measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer((font == null) ? string.Empty : font.Name, fontSize, GetFontStyle(character), text, warningCallback);
		if (measurer.Metrics().IsSubstituted())
		{
			TextMeasurer asianMeasurer = CreateAsianFontRun(character, fonts, fontSize, text, null);
			if (asianMeasurer == null || asianMeasurer.Metrics().IsSubstituted())
			{
				TextMeasurer complexMeasurer = CreateComplexScriptRun(character, fonts, fontSize, text, null);
				if (complexMeasurer != null)
				{
					measurer = complexMeasurer;
				}
			}
			else
			{
				measurer = asianMeasurer;
			}
		}
		if (!character.Case.IsUndefined())
		{
			measurer.SetCapitalization(character.Case);
		}
		return measurer;
	}

	/// <summary>
	/// Returns null when the Asian font index does not resolve; CreateFallbackTextRun treats null
	/// as having no alternative.
	/// </summary>
	public static TextMeasurer CreateAsianFontRun(Aspose.Diagram.Char character, FontCollection fonts, float fontSize, string text, IWarningCallback warningCallback)
	{
		Aspose.Diagram.Font font = fonts.GetFont(character.AsianFont.Value);
		if (font == null)
		{
			return null;
		}
		TextMeasurer measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(font.Name, fontSize, GetFontStyle(character), text, warningCallback);
		return measurer;
	}

	/// <summary>
	/// Returns null when the complex-script font index does not resolve.
	/// </summary>
	public static TextMeasurer CreateComplexScriptRun(Aspose.Diagram.Char character, FontCollection fonts, float fontSize, string text, IWarningCallback warningCallback)
	{
		Aspose.Diagram.Font font = fonts.GetFont(character.ComplexScriptFont.Value);
		if (font == null)
		{
			return null;
		}
		TextMeasurer measurer = FontConfigContext.GetFontConfigsOrDefault().CreateTextMeasurer(font.Name, fontSize, GetFontStyle(character), text, warningCallback);
		return measurer;
	}

	/// <summary>
	/// Converts to hundredths of a point (value times 72 times scale times 100, truncated) and
	/// snaps to a multiple of 12 hundredths. Example: value 0.0625 at scale 1 gives 450, remainder
	/// 6, which rounds up to 456 and returns 456/7200, about 0.0633. At scale exactly 0.8 the value
	/// is snapped down and 40 hundredths are added instead. The result is divided by 100 and 72
	/// only, so it still contains the scale.
	/// </summary>
	internal static float RoundToPoints(double value, double scale)
	{
		int hundredths = (int)(value * 72.0 * scale * 100.0);
		int remainder = hundredths % 12;
		if (scale == 0.8)
		{
			return (float)(hundredths + 40 - remainder) / 100f / 72f;
		}
		if (remainder < 6)
		{
			return (float)(hundredths - remainder) / 100f / 72f;
		}
		return (float)(hundredths + 12 - remainder) / 100f / 72f;
	}

	/// <summary>
	/// Undefined and SmallCaps map to Regular; any other value keeps only its low three bits, which
	/// line up with Bold, Italic and Underline in System.Drawing.FontStyle. Strikethrough adds
	/// Strikeout.
	/// </summary>
	private static System.Drawing.FontStyle GetFontStyle(Aspose.Diagram.Char character)
	{
		StyleValue value = character.Style.Value;
		System.Drawing.FontStyle fontStyle = ((value == StyleValue.Undefined || value == StyleValue.SmallCaps) ? System.Drawing.FontStyle.Regular : ((System.Drawing.FontStyle)((uint)value & 7u)));
		if (character.IsStrikethrough)
		{
			fontStyle |= System.Drawing.FontStyle.Strikeout;
		}
		return fontStyle;
	}

	/// <summary>
	/// A shape counts as visible when it has no layer membership, when no page is given, or when
	/// its membership matches no layer. Otherwise it is visible if any member layer is active, or
	/// if any has its Print flag (when printing) or Visible flag not set to False.
	/// </summary>
	public static bool IsShapeVisible(Shape shape, Page page, bool forPrinting)
	{
		if (shape.LayerMem == null || shape.LayerMem.LayerMember.Value == string.Empty)
		{
			return true;
		}
		bool visible = false;
		if (page == null)
		{
			return true;
		}
		LayerCollection layerCollection = page.PageSheet.Layers;
		// Shapes on a background page are checked against their own page's layers, not those of
		// the page passed in.
		if (shape.Page != null && shape.Page.Background == BOOL.True)
		{
			layerCollection = shape.Page.PageSheet.Layers;
		}
		LayerCollection memberLayers = SelectLayers(shape.LayerMem.LayerMember.Value, layerCollection);
		if (memberLayers.Count == 0)
		{
			visible = true;
		}
		else
		{
			foreach (Layer item in memberLayers)
			{
				if (item.Status.Value == BOOL.True)
				{
					return true;
				}
				visible = ((!forPrinting) ? (item.Visible.Value != BOOL.False) : (item.Print.Value != BOOL.False));
				if (visible)
				{
					break;
				}
			}
		}
		return visible;
	}

	/// <summary>
	/// Parses a semicolon-separated list of 0-based layer indices, ignoring trailing semicolons,
	/// non-numeric parts and indices out of range. Each selected layer is copied, so "0;2;" over
	/// three layers returns copies of layers 0 and 2, and a repeated index is copied twice.
	/// </summary>
	public static LayerCollection SelectLayers(string layerMember, LayerCollection layers)
	{
		LayerCollection layerCollection = new LayerCollection(null);
		char[] separator = new char[1] { ';' };
		string trimmed = layerMember.TrimEnd(separator);
		char[] separator2 = new char[1] { ';' };
		string[] parts = trimmed.Split(separator2);
		foreach (string part in parts)
		{
			if (DataConversionHelper.IsNumericString(part))
			{
				int index = int.Parse(part);
				if (layers.IsValidIndex(index))
				{
					Layer layer = new Layer();
					Layer source = layers[index];
					layer.CopyFrom(source);
					layerCollection.Add(layer);
				}
			}
		}
		return layerCollection;
	}

	/// <summary>
	/// Accepts digits, letters that have case, space and the listed punctuation, including a
	/// full-width tilde and full-width parentheses. Letters without case, such as CJK ideographs,
	/// are neither upper nor lower and are rejected.
	/// </summary>
	public static bool IsAllowedChar(char c)
	{
		if (!char.IsDigit(c) && !char.IsLower(c) && !char.IsUpper(c) && c != ' ' && c != '～' && c != ',' && c != '-' && c != '/' && c != ':' && c != '[' && c != ']' && c != '.' && c != '<' && c != '>' && c != '*' && c != '（' && c != '）' && c != '(' && c != ')')
		{
			return false;
		}
		return true;
	}

	public static Drawing2 CreateGridLines(Page page, RectangleF bounds)
	{
		return BuildGridLines(page, bounds);
	}

	/// <summary>
	/// Horizontal lines are grouped in blocks that begin and end on a solid major line with dashed
	/// minor lines between them, and the block size depends on YGridDensity. Vertical lines are all
	/// major. A density outside the three handled values draws vertical lines only.
	/// </summary>
	private static Drawing2 BuildGridLines(Page page, RectangleF bounds)
	{
		Drawing2 drawing = new Drawing2();
		ArgbColor gridColor = new ArgbColor(byte.MaxValue, 192, 192, 192);
		LineStyle2 majorLine = new LineStyle2(gridColor, 1f / 72f);
		majorLine.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
		LineStyle2 minorLine = new LineStyle2(gridColor, 1f / 144f);
		minorLine.SetDashPattern(new float[] { 2f, 2f });
		GridDensityValue gridDensity = page.PageSheet.RulerGrid.YGridDensity.Value;
		// A zero or default spacing falls back to 1.0 across and 0.125 down.
		double xSpacing = ((page.PageSheet.RulerGrid.XGridSpacing.Value == 0.0 || page.PageSheet.RulerGrid.XGridSpacing.IsDefault) ? 1.0 : page.PageSheet.RulerGrid.XGridSpacing.Value);
		double ySpacing = ((page.PageSheet.RulerGrid.YGridSpacing.Value == 0.0 || page.PageSheet.RulerGrid.YGridSpacing.IsDefault) ? 0.125 : page.PageSheet.RulerGrid.YGridSpacing.Value);
		float left = bounds.Left;
		float right = bounds.Right;
		float top = bounds.Top;
		float bottom = bounds.Bottom;
		if (gridDensity == GridDensityValue.Fine || gridDensity == GridDensityValue.Undefined)
		{
			double spacing = ySpacing;
			double blockSize = spacing * 8.0;
			// At least one block is always drawn, even when the bounds are shorter, so lines may
			// run past the bottom; the remainder is then negative and no tail lines follow.
			// Example: height 2.2 at spacing 0.125 gives 2 blocks of 1.0, remainder 0.2 and one
			// tail line.
			int blockCount = (int)((bottom - top) / blockSize);
			if (blockCount < 1)
			{
				blockCount = 1;
			}
			double remainder = (double)bottom - (double)top - (double)blockCount * blockSize;
			int remainderCount = (int)(remainder / spacing);
			float step = (float)spacing;
			float y = top;
			// Y accumulates by float addition and is rounded to three decimals for each line.
			ShapeGeometry firstLine = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
			firstLine.SetOwner(majorLine);
			drawing.Add2(firstLine);
			for (int i = 0; i < blockCount; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					y += step;
					ShapeGeometry minorSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
					minorSegment.SetOwner(minorLine);
					drawing.Add2(minorSegment);
				}
				y += step;
				ShapeGeometry majorSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
				majorSegment.SetOwner(majorLine);
				drawing.Add2(majorSegment);
			}
			for (int k = 0; k < remainderCount; k++)
			{
				y += step;
				ShapeGeometry tailSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
				tailSegment.SetOwner(minorLine);
				drawing.Add2(tailSegment);
			}
		}
		else if (gridDensity == GridDensityValue.Normal)
		{
			// Normal density ignores YGridSpacing and uses a fixed 0.25 with blocks of four steps.
			double spacing = 0.25;
			double blockSize = spacing * 4.0;
			int blockCount = (int)((bottom - top) / blockSize);
			if (blockCount < 1)
			{
				blockCount = 1;
			}
			double remainder = (double)bottom - (double)top - (double)blockCount * blockSize;
			int remainderCount = (int)(remainder / spacing);
			float step = (float)spacing;
			float y = top;
			ShapeGeometry firstLine = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
			firstLine.SetOwner(majorLine);
			drawing.Add2(firstLine);
			for (int i = 0; i < blockCount; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					y += step;
					ShapeGeometry minorSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
					minorSegment.SetOwner(minorLine);
					drawing.Add2(minorSegment);
				}
				y += step;
				ShapeGeometry majorSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
				majorSegment.SetOwner(majorLine);
				drawing.Add2(majorSegment);
			}
			for (int k = 0; k < remainderCount; k++)
			{
				y += step;
				ShapeGeometry tailSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
				tailSegment.SetOwner(minorLine);
				drawing.Add2(tailSegment);
			}
		}
		else if (gridDensity == GridDensityValue.Coarse)
		{
			// Coarse density uses a fixed 0.5 with blocks of two steps.
			double spacing = 0.5;
			double blockSize = spacing * 2.0;
			int blockCount = (int)((bottom - top) / blockSize);
			if (blockCount < 1)
			{
				blockCount = 1;
			}
			double remainder = (double)bottom - (double)top - (double)blockCount * blockSize;
			int remainderCount = (int)(remainder / spacing);
			float step = (float)spacing;
			float y = top;
			ShapeGeometry firstLine = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
			firstLine.SetOwner(majorLine);
			drawing.Add2(firstLine);
			for (int i = 0; i < blockCount; i++)
			{
				for (int j = 0; j < 1; j++)
				{
					y += step;
					ShapeGeometry minorSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
					minorSegment.SetOwner(minorLine);
					drawing.Add2(minorSegment);
				}
				y += step;
				ShapeGeometry majorSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
				majorSegment.SetOwner(majorLine);
				drawing.Add2(majorSegment);
			}
			for (int k = 0; k < remainderCount; k++)
			{
				y += step;
				ShapeGeometry tailSegment = ShapeGeometry.FromLine(new PointF(left, (float)Math.Round(y, 3)), new PointF(right, (float)Math.Round(y, 3)));
				tailSegment.SetOwner(minorLine);
				drawing.Add2(tailSegment);
			}
		}
		double columnSpacing = xSpacing;
		// The column count is the width divided by the spacing, truncated and at least 2, with
		// lines starting at the left edge. A width of 3.0 at spacing 1 gives lines at 0, 1 and 2
		// past left, with none at the right edge.
		int columnCount = (int)((right - left) / columnSpacing);
		if (columnCount < 2)
		{
			columnCount = 2;
		}
		float columnStep = (float)columnSpacing;
		for (int c = 0; c < columnCount; c++)
		{
			float x = left + columnStep * (float)c;
			ShapeGeometry verticalLine = ShapeGeometry.FromLine(new PointF((float)Math.Round(x, 3), top), new PointF((float)Math.Round(x, 3), bottom));
			verticalLine.SetOwner(majorLine);
			drawing.Add2(verticalLine);
		}
		return drawing;
	}
}
