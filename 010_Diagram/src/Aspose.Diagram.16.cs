/*
 * Turns a shape's theme quick-style settings into concrete style entries and colors, and applies
 * theme schemes to shadows, text characters and line ends. ShapeStyle2 reads the shape's inherited
 * ThemeProps once in its constructor. Every later lookup goes through the ThemeResolution for that
 * shape: matrix values are mapped to indices, and each index picks an entry from a style sheet or
 * list. ThemeModel holds one theme's schemes and writes theme values straight onto target objects.
 * ShapeDataPropWriter fills a shape-data Prop from a binary record at fixed byte offsets in
 * OnRead, then resolves its formulas and references in OnEndRead.
 */
using System;
using Aspose.Diagram;
using Aspose.Diagram.Rendering;
using Color = System.Drawing.Color;

/// <summary>
/// Resolves one shape's quick-style values. Matrix fields pick style entries, color fields act as
/// fallback theme color indices, and the variation bits choose which resolved colors get a contrast
/// adjustment.
/// </summary>
internal sealed class ShapeStyle2
{
	/// <summary>
	/// Source of every color scheme, font scheme, effect scheme, connector scheme and variation set
	/// that this class reads; it is built once for the shape.
	/// </summary>
	private ThemeResolution themeResolution;

	private int lineMatrix;

	private int fillMatrix;

	private int effectsMatrix;

	private int fontMatrix;

	private int lineColor;

	private int fillColor;

	private int shadowColor;

	private int fontColor;

	/// <summary>
	/// Bit field: 2 adjusts the fill color, 4 the line color and 8 the font color for contrast
	/// against the background.
	/// </summary>
	private int variation;

	/// <summary>
	/// Values 1 and 2 force the effect-scheme lists, 3 forces the connector lists, and any other
	/// value decides by whether the shape is connector-like.
	/// </summary>
	private int styleType;

	private Shape shape;

	public ShapeStyle2(Shape shape)
	{
		ThemeProps themeProps = InheriteHelper.InheritThemeProps(shape);
		themeResolution = ThemeResolution.ForShape(shape);
		// Modulo 256 keeps only the low eight bits of each matrix value, so 356 becomes 100; the
		// color values are kept unreduced.
		effectsMatrix = themeProps.QuickStyleEffectsMatrix.Value % 256;
		fillColor = themeProps.QuickStyleFillColor.Value;
		fillMatrix = themeProps.QuickStyleFillMatrix.Value % 256;
		fontColor = themeProps.QuickStyleFontColor.Value;
		fontMatrix = themeProps.QuickStyleFontMatrix.Value % 256;
		lineColor = themeProps.QuickStyleLineColor.Value;
		lineMatrix = themeProps.QuickStyleLineMatrix.Value % 256;
		shadowColor = themeProps.QuickStyleShadowColor.Value;
		variation = themeProps.QuickStyleVariation.Value;
		styleType = themeProps.QuickStyleType.Value;
		this.shape = shape;
	}

	public bool HasQuickStyle()
	{
		return themeResolution.IsComplete();
	}

	/// <summary>
	/// Picks from the style sheet's refs using the effects-matrix index as a 1-based position: 0 or
	/// less, or an empty list, gives null; past the end gives the first entry. For example, index 2
	/// with three refs returns refs[1], and index 5 returns refs[0].
	/// </summary>
	public NodeContext2 GetLineStyle()
	{
		int index = GetEffectsMatrixIndex();
		ParentedCollection refs = GetStyleSheet().GetRefs();
		if (index <= 0 || refs.Count == 0)
		{
			return null;
		}
		if (index > refs.Count)
		{
			return refs[0];
		}
		return refs[index - 1];
	}

	/// <summary>
	/// Same 1-based pick as GetLineStyle, but it uses the line-matrix index over the sheet's names,
	/// and it returns a default TextOptions instead of null when nothing fits.
	/// </summary>
	public TextOptions GetFillStyle()
	{
		int index = GetLineMatrixIndex();
		ShapeCollection5 names = GetStyleSheet().GetNames();
		if (index <= 0 || names.Count == 0)
		{
			return TextOptions.CreateDefault();
		}
		if (index > names.Count)
		{
			return names[0];
		}
		return names[index - 1];
	}

	/// <summary>
	/// Uses the fill-matrix index as a 1-based position into the sheet's ids, with null for 0 or
	/// less or an empty list, and the first entry past the end.
	/// </summary>
	public CollectionItem GetFontFace()
	{
		int index = GetFillMatrixIndex();
		ItemCollection5 ids = GetStyleSheet().GetIds();
		if (index <= 0 || ids.Count == 0)
		{
			return null;
		}
		if (index > ids.Count)
		{
			return ids[0];
		}
		return ids[index - 1];
	}

	/// <summary>
	/// Same lookup as GetFontFace, but over the sheet's shared ids.
	/// </summary>
	public CollectionItem GetEffectStyle()
	{
		int index = GetFillMatrixIndex();
		ItemCollection5 sharedIds = GetStyleSheet().GetSharedIds();
		if (index <= 0 || sharedIds.Count == 0)
		{
			return null;
		}
		if (index > sharedIds.Count)
		{
			return sharedIds[0];
		}
		return sharedIds[index - 1];
	}

	public ColorSettings GetVariationPalette()
	{
		return themeResolution.GetColorScheme();
	}

	public ShapeStyleSet GetVariationSet()
	{
		return themeResolution.GetThemeStyle();
	}

	public ColorScheme GetColorScheme()
	{
		return themeResolution.GetColorSchemes().GetActiveScheme();
	}

	public NamedItemContainer GetEffectScheme()
	{
		return themeResolution.GetFontSchemes().GetActiveFontScheme();
	}

	/// <summary>
	/// An explicit style type of 1, 2 or 3 overrides the shape's own geometry; only other values
	/// fall through to the connector test.
	/// </summary>
	public NodeContext3 GetStyleSheet()
	{
		if (styleType == 1 || styleType == 2)
		{
			return themeResolution.GetEffectSchemes().GetStyleSheet();
		}
		if (styleType == 3)
		{
			return themeResolution.GetConnectorSchemes().GetConnectorStyleSheet();
		}
		if (ThemeModel.IsConnectorLike(shape))
		{
			return themeResolution.GetConnectorSchemes().GetConnectorStyleSheet();
		}
		return themeResolution.GetEffectSchemes().GetStyleSheet();
	}

	public ItemCollection7 GetFormatScheme()
	{
		return themeResolution.GetEffectSchemes().GetFormatScheme();
	}

	/// <summary>
	/// Unlike the other lookups, this index is 0-based: index 0 selects the first line style and is
	/// not treated as "none". Any index past Count - 1 also falls back to the first entry, and an
	/// empty list yields a default ArrowSettings.
	/// </summary>
	public ArrowSettings GetLineStyleCell()
	{
		StyleSheet2 lineStyles;
		if (ThemeModel.IsConnectorLike(shape))
		{
			lineStyles = themeResolution.GetConnectorSchemes().GetConnectorLineStyles();
		}
		else
		{
			lineStyles = themeResolution.GetEffectSchemes().GetLineStyles();
		}
		int index = GetLineMatrixIndex();
		if (lineStyles.Count == 0)
		{
			return ArrowSettings.CreateDefault();
		}
		if (index > lineStyles.Count - 1)
		{
			return lineStyles[0];
		}
		return lineStyles[index];
	}

	public ArrowSettingsProvider GetStylePair()
	{
		return new ArrowSettingsProvider(GetLineStyleCell(), GetFillStyle());
	}

	/// <summary>
	/// Chooses between effect-scheme and connector fill styles by the same rules as GetStyleSheet.
	/// </summary>
	public NamedItemCollection7 GetFillStyleList()
	{
		if (styleType == 1 || styleType == 2)
		{
			return themeResolution.GetEffectSchemes().GetFillStyles();
		}
		if (styleType == 3)
		{
			return themeResolution.GetConnectorSchemes().GetConnectorFillStyles();
		}
		if (ThemeModel.IsConnectorLike(shape))
		{
			return themeResolution.GetConnectorSchemes().GetConnectorFillStyles();
		}
		return themeResolution.GetEffectSchemes().GetFillStyles();
	}

	/// <summary>
	/// An explicit color always wins. Only an empty color is resolved through the reference, and
	/// the shape's fill color value serves as the theme index for a Default reference.
	/// </summary>
	public Color ResolveFillColor(Color color, LayoutBox colorRef)
	{
		if (color.IsEmpty)
		{
			return ResolveColorRef(colorRef, fillColor);
		}
		return color;
	}

	/// <summary>
	/// Each stop is added to the collection first and then filled in. Its color reference and
	/// cached index go through ResolveColorRef, and the result is stored as an HTML color string.
	/// Positions are divided by 100000, so 50000 becomes 0.5. Transparency is always set to 0.
	/// </summary>
	public GradientStopCollection BuildGradientStops(GradientSource source)
	{
		GradientStopCollection gradientStopCollection = new GradientStopCollection(null);
		foreach (RenderState item in source.GetStops())
		{
			GradientStop gradientStop = new GradientStop();
			gradientStopCollection.AddAndGetIndex(gradientStop);
			gradientStop.Color.Value = DiagramValueConverter.FormatHtmlColor(ResolveColorRef(item.GetColor(), item.GetCache()));
			gradientStop.Position.Value = (double)item.GetIndex() / 100000.0;
			gradientStop.Transparency.Value = 0.0;
		}
		return gradientStopCollection;
	}

	public Color ResolveFontColor(Color color, LayoutBox colorRef)
	{
		if (color.IsEmpty)
		{
			return ResolveColorRef(colorRef, fontColor);
		}
		return color;
	}

	public Color ResolveLineColor(Color color, LayoutBox colorRef)
	{
		if (color.IsEmpty)
		{
			return ResolveColorRef(colorRef, lineColor);
		}
		return color;
	}

	public Color ResolveShadowColor(Color color, LayoutBox colorRef)
	{
		if (color.IsEmpty)
		{
			return ResolveColorRef(colorRef, shadowColor);
		}
		return color;
	}

	/// <summary>
	/// Values 100 to 106 are remapped before the switch. If the variation palette is not flagged,
	/// 100 is added (103 becomes 203, the palette's fourth color). If it is flagged, every such
	/// value collapses to 200, the palette's first color. Values 0 to 8 pick fixed color-scheme
	/// slots, and anything else falls back to the scheme's fifth color.
	/// </summary>
	public Color GetThemeColorByIndex(int index)
	{
		Color result;
		ColorSettings palette = GetVariationPalette();
		ColorScheme scheme = GetColorScheme();
		if (index >= 100 && index <= 106)
		{
			scheme.Index();
			if (!GetVariationPalette().IsFlagged())
			{
				index += 100;
			}
			else
			{
				index = 200;
			}
		}
		switch (index)
		{
		case 200:
			result = palette.FirstColor();
			break;
		case 201:
			result = palette.SecondColor();
			break;
		case 202:
			result = palette.ThirdColor();
			break;
		case 203:
			result = palette.FourthColor();
			break;
		case 204:
			result = palette.FifthColor();
			break;
		case 205:
			result = palette.SixthColor();
			break;
		case 206:
			result = palette.SeventhColor();
			break;
		case 0:
			result = scheme.PrimaryColor();
			break;
		case 1:
			result = scheme.SecondaryColor();
			break;
		case 2:
			result = scheme.FifthColor();
			break;
		case 3:
			result = scheme.SixthColor();
			break;
		case 4:
			result = scheme.SeventhColor();
			break;
		case 5:
			result = scheme.EighthColor();
			break;
		case 6:
			result = scheme.NinthColor();
			break;
		case 7:
			result = scheme.TenthColor();
			break;
		case 8:
			result = scheme.ThirteenthColor();
			break;
		default:
			result = scheme.FifthColor();
			break;
		}
		return result;
	}

	/// <summary>
	/// Maps the reference's color kind to a color-scheme slot; only Default consults the theme
	/// index, and an unknown kind gives Color.Empty. The four adjustments then run in a fixed order
	/// (scale, shade, saturation, brightness), each fed from a different field of the reference,
	/// and each does nothing when its amount is 0.
	/// </summary>
	public Color ResolveColorRef(LayoutBox colorRef, int themeIndex)
	{
		Color result;
		ColorScheme scheme = GetColorScheme();
		switch (colorRef.GetFillStyle())
		{
		case ColorKind.Accent1:
			result = scheme.FifthColor();
			break;
		case ColorKind.Accent2:
			result = scheme.SixthColor();
			break;
		case ColorKind.Accent3:
			result = scheme.SeventhColor();
			break;
		case ColorKind.Accent4:
			result = scheme.EighthColor();
			break;
		case ColorKind.Accent5:
			result = scheme.NinthColor();
			break;
		case ColorKind.Accent6:
			result = scheme.TenthColor();
			break;
		case ColorKind.Background1:
		case ColorKind.Background2:
			result = scheme.ThirteenthColor();
			break;
		case ColorKind.Dark1:
			result = scheme.PrimaryColor();
			break;
		case ColorKind.Dark2:
			result = scheme.ThirdColor();
			break;
		case ColorKind.FollowedHyperlink:
			result = scheme.TwelfthColor();
			break;
		case ColorKind.Hyperlink:
			result = scheme.EleventhColor();
			break;
		case ColorKind.Light1:
			result = scheme.SecondaryColor();
			break;
		case ColorKind.Light2:
			result = scheme.FourthColor();
			break;
		case ColorKind.Default:
			result = GetThemeColorByIndex(themeIndex);
			break;
		default:
			result = Color.Empty;
			break;
		}
		result = ApplyScale(result, colorRef.GetBottomMargin());
		result = ApplyShade(result, colorRef.GetGap());
		result = ApplySaturation(result, colorRef.GetTopMargin());
		result = ApplyBrightness(result, colorRef.GetRightMargin());
		return result;
	}

	public Color GetBackgroundColor()
	{
		ColorScheme scheme = GetColorScheme();
		return scheme.ThirteenthColor();
	}

	/// <summary>
	/// Scales the lightness-model saturation by amount / 100000, so 50000 halves it. HslToColor
	/// clamps each channel, which means large factors cannot push a channel past 255. The returned
	/// color is fully opaque.
	/// </summary>
	public Color ApplySaturation(Color color, int amount)
	{
		if (amount == 0)
		{
			return color;
		}
		double hue = color.GetHue();
		double saturation = (double)color.GetSaturation() * (double)amount / 100000.0;
		double brightness = color.GetBrightness();
		return HslToColor(hue, saturation, brightness);
	}

	/// <summary>
	/// Same as ApplySaturation, but it scales the value reported by GetBrightness, which is HSL
	/// lightness, and keeps hue and saturation.
	/// </summary>
	public Color ApplyBrightness(Color color, int amount)
	{
		if (amount == 0)
		{
			return color;
		}
		double hue = color.GetHue();
		double saturation = color.GetSaturation();
		double brightness = (double)color.GetBrightness() * (double)amount / 100000.0;
		return HslToColor(hue, saturation, brightness);
	}

	public Color ApplyShade(Color color, int amount)
	{
		if (amount == 0)
		{
			return color;
		}
		return Color.FromArgb(ShadeChannel(color.R, amount), ShadeChannel(color.G, amount), ShadeChannel(color.B, amount));
	}

	/// <summary>
	/// Works in linear light. A positive factor blends toward white (value = linear * f + 1 - f)
	/// and a negative one scales toward black by 1 + f. With f = 0.25, a channel of 0 gives 0.75,
	/// which converts to 224; with f = -0.5, a channel of 255 gives 0.5, which converts to 187. The
	/// result is truncated, not rounded.
	/// </summary>
	private int ShadeChannel(int channel, int amount)
	{
		double factor = (double)amount / 100000.0;
		double linear = SrgbToLinear((double)channel / 255.0);
		double value;
		if (factor > 0.0)
		{
			value = 1.0 - factor + linear * factor;
		}
		else
		{
			value = linear * (1.0 + factor);
		}
		if (value <= 0.0)
		{
			return 0;
		}
		if (value >= 1.0)
		{
			return 255;
		}
		return (int)(LinearToSrgb(value) * 255.0);
	}

	private Color ApplyScale(Color color, int amount)
	{
		if (amount == 0)
		{
			return color;
		}
		return Color.FromArgb(ScaleChannel(color.R, amount), ScaleChannel(color.G, amount), ScaleChannel(color.B, amount));
	}

	/// <summary>
	/// Multiplies the linear-light channel by amount / 100000 and clamps to 0..255. With amount
	/// 200000, channel 128 becomes linear 0.216, doubles to 0.432 and converts back to 175.
	/// </summary>
	private int ScaleChannel(int channel, int amount)
	{
		double factor = (double)amount / 100000.0;
		double linear = SrgbToLinear((double)channel / 255.0);
		double value = linear * factor;
		if (value <= 0.0)
		{
			return 0;
		}
		if (value >= 1.0)
		{
			return 255;
		}
		return (int)(LinearToSrgb(value) * 255.0);
	}

	/// <summary>
	/// Standard sRGB encoding: a linear segment below 0.0031308 and a 1/2.4 power curve above it,
	/// with inputs outside 0..1 clamped.
	/// </summary>
	private double LinearToSrgb(double value)
	{
		if (value < 0.0)
		{
			return 0.0;
		}
		if (value <= 0.0031308)
		{
			return value * 12.92;
		}
		if (value < 1.0)
		{
			return 1.055 * Math.Pow(value, 0.4166666666666667) - 0.055;
		}
		return 1.0;
	}

	/// <summary>
	/// Standard sRGB decoding, the inverse of LinearToSrgb, also clamped to 0..1.
	/// </summary>
	private double SrgbToLinear(double value)
	{
		if (value < 0.0)
		{
			return 0.0;
		}
		if (value <= 0.04045)
		{
			return value / 12.92;
		}
		if (value <= 1.0)
		{
			return Math.Pow((value + 0.055) / 1.055, 2.4);
		}
		return 1.0;
	}

	/// <summary>
	/// Standard HSL-to-RGB conversion with hue in degrees and saturation and lightness in 0..1.
	/// Zero lightness gives black, and zero saturation gives a gray at the given lightness. For hue
	/// 0, saturation 1 and lightness 0.5: upper is 1 and lower is 0, red's shifted hue of 1/3 takes
	/// upper, and green and blue take lower, giving (255, 0, 0).
	/// </summary>
	public static Color HslToColor(double hue, double saturation, double lightness)
	{
		double red = 0.0;
		double green = 0.0;
		double blue = 0.0;
		hue /= 360.0;
		if (lightness == 0.0)
		{
			blue = (green = (red = 0.0));
		}
		else if (saturation == 0.0)
		{
			blue = (green = (red = lightness));
		}
		else
		{
			double upper = ((!(lightness <= 0.5)) ? (lightness + saturation - lightness * saturation) : (lightness * (1.0 + saturation)));
			double lower = 2.0 * lightness - upper;
			// Red and blue are sampled one third of a turn either side of the hue; the loop wraps
			// each shifted hue back into 0..1.
			double[] hues = new double[3] { hue + 0.3333333333333333, hue, hue - 0.3333333333333333 };
			double[] channels = new double[3];
			for (int i = 0; i < 3; i++)
			{
				if (hues[i] < 0.0)
				{
					hues[i] += 1.0;
				}
				if (hues[i] > 1.0)
				{
					hues[i] -= 1.0;
				}
				if (6.0 * hues[i] < 1.0)
				{
					channels[i] = lower + (upper - lower) * hues[i] * 6.0;
				}
				else if (2.0 * hues[i] < 1.0)
				{
					channels[i] = upper;
				}
				else if (3.0 * hues[i] < 2.0)
				{
					channels[i] = lower + (upper - lower) * (0.6666666666666666 - hues[i]) * 6.0;
				}
				else
				{
					channels[i] = lower;
				}
			}
			red = channels[0];
			green = channels[1];
			blue = channels[2];
		}
		if (red > 1.0)
		{
			red = 1.0;
		}
		if (green > 1.0)
		{
			green = 1.0;
		}
		if (blue > 1.0)
		{
			blue = 1.0;
		}
		if (red < 0.0)
		{
			red = 0.0;
		}
		if (green < 0.0)
		{
			green = 0.0;
		}
		if (blue < 0.0)
		{
			blue = 0.0;
		}
		// Channels are truncated toward zero after clamping, and the color is opaque.
		return Color.FromArgb((int)(255.0 * red), (int)(255.0 * green), (int)(255.0 * blue));
	}

	/// <summary>
	/// Returns 0 when there is no variation set. Values 100 to 103 are looked up in the variation
	/// set (column 1 for lines), values above 6 become 1, and 0 to 6 pass through. For example, 102
	/// becomes GetStyleMetric(102, 1), and 50 becomes 1.
	/// </summary>
	private int GetLineMatrixIndex()
	{
		ShapeStyleSet styleSet = GetVariationSet();
		if (styleSet == null)
		{
			return 0;
		}
		int index = lineMatrix % 256;
		if (index >= 100 && index <= 103)
		{
			index = styleSet.GetStyleMetric(index, 1);
		}
		else if (index > 6)
		{
			index = 1;
		}
		return index;
	}

	/// <summary>
	/// Same mapping as GetLineMatrixIndex, but it reads column 2 of the variation set.
	/// </summary>
	private int GetEffectsMatrixIndex()
	{
		ShapeStyleSet styleSet = GetVariationSet();
		int index = effectsMatrix % 256;
		if (styleSet == null)
		{
			return 0;
		}
		if (index >= 100 && index <= 103)
		{
			index = styleSet.GetStyleMetric(index, 2);
		}
		else if (index > 6)
		{
			index = 1;
		}
		return index;
	}

	/// <summary>
	/// Same mapping, reading column 3 of the variation set.
	/// </summary>
	private int GetFontMatrixIndex()
	{
		ShapeStyleSet styleSet = GetVariationSet();
		int index = fontMatrix % 256;
		if (styleSet == null)
		{
			return 0;
		}
		if (index >= 100 && index <= 103)
		{
			index = styleSet.GetStyleMetric(index, 3);
		}
		else if (index > 6)
		{
			index = 1;
		}
		return index;
	}

	/// <summary>
	/// Differs from the other index mappers: 0 is sent to the variation set (column 0) along with
	/// 100 to 103, so a zero fill matrix can still select an entry. Other values above 6 become 1.
	/// </summary>
	private int GetFillMatrixIndex()
	{
		ShapeStyleSet styleSet = GetVariationSet();
		int index = fillMatrix % 256;
		if (styleSet == null)
		{
			return 0;
		}
		if ((index < 100 || index > 103) && index != 0)
		{
			if (index > 6)
			{
				index = 1;
			}
		}
		else
		{
			index = styleSet.GetStyleMetric(index, 0);
		}
		return index;
	}

	/// <summary>
	/// True only when the resolution has no color, font, effect or connector schemes and its theme
	/// table is also empty.
	/// </summary>
	public bool HasNoStyle()
	{
		ThemeResolution resolution = themeResolution;
		if (resolution.GetColorSchemes().GetColorSchemeCount() == 0 && resolution.GetFontSchemes().GetFontSchemeCount() == 0 && resolution.GetEffectSchemes().GetEffectSchemeCount() == 0 && resolution.GetConnectorSchemes().GetConnectorSchemeCount() == 0)
		{
			return resolution.GetThemeTable().GetThemeCount() == 0;
		}
		return false;
	}

	/// <summary>
	/// Takes its index from the font matrix but reads the fill-style list. It returns black when
	/// the active color scheme's Index is 0, and Empty when the index is 0 or less or the list is
	/// empty. Past the end of the list it builds an entry with a black reference color. The result
	/// goes through ResolveFontColor, so the shape's font color value is the Default fallback.
	/// </summary>
	public Color GetFillBaseColor()
	{
		if (GetColorScheme().Index() == 0)
		{
			return Color.Black;
		}
		int index = GetFontMatrixIndex();
		NamedItemCollection7 fillStyles = GetFillStyleList();
		ColorStyleEntry entry;
		if (index <= 0 || fillStyles.Count == 0)
		{
			return Color.Empty;
		}
		if (index > fillStyles.Count)
		{
			entry = new ColorStyleEntry(null);
			entry.SetRefColor(Color.Black);
		}
		else
		{
			entry = fillStyles[index - 1];
		}
		return ResolveFontColor(entry.GetColor(), entry.GetColorRef());
	}

	/// <summary>
	/// Applies the contrast adjustment only when variation bit 2 is set. A variation of 6, for
	/// instance, adjusts fill and line colors but not the font color.
	/// </summary>
	public Color GetFillColor()
	{
		Color result = GetFillBaseColor();
		if ((variation & 2) > 0)
		{
			result = AdjustContrast(result);
		}
		return result;
	}

	/// <summary>
	/// Absolute difference of HSL lightness, always between 0 and 1.
	/// </summary>
	private float BrightnessDistance(Color first, Color second)
	{
		return Math.Abs(first.GetBrightness() - second.GetBrightness());
	}

	/// <summary>
	/// A style-less theme gives black, and an index of 0 or less gives Empty. An index past the
	/// sheet's names uses a default TextOptions. The brush's fill color and style set are then
	/// resolved, with the shape's line color value as the Default fallback.
	/// </summary>
	public Color GetLineColor()
	{
		if (HasNoStyle())
		{
			return Color.Black;
		}
		int index = GetLineMatrixIndex();
		if (index <= 0)
		{
			return Color.Empty;
		}
		ShapeCollection5 names = GetStyleSheet().GetNames();
		TextOptions options;
		if (index > names.Count)
		{
			options = TextOptions.CreateDefault();
		}
		else
		{
			options = names[index - 1];
		}
		return ResolveLineColor(options.Brush().GetFillColor(), options.Brush().GetStyleSet());
	}

	public Color GetLineColorResolved()
	{
		Color result = GetLineColor();
		if ((variation & 4) > 0)
		{
			result = AdjustContrast(result);
		}
		return result;
	}

	/// <summary>
	/// Leaves the color alone unless its lightness is within 0.1666 of the background's. A dark
	/// background (lightness 0.7292 or less) yields white. Otherwise it picks whichever of the
	/// font, line and fill-base candidates differs most in lightness from the background, and ties
	/// go to the fill candidate. It calls the unadjusted getters, because the Resolved variants
	/// call back into this method.
	/// </summary>
	private Color AdjustContrast(Color color)
	{
		Color result = color;
		Color background = GetBackgroundColor();
		float distance = BrightnessDistance(color, background);
		if (distance < 0.1666)
		{
			if (background.GetBrightness() <= 0.7292)
			{
				result = Color.White;
			}
			else
			{
				Color fontCandidate;
				if (GetFontEntry() is ThemedShapeStyle)
				{
					fontCandidate = GetFontColor();
				}
				else
				{
					// Using the background itself gives a distance of 0, so this candidate can
					// only win a tie with the fill candidate by falling through to the else
					// branch.
					fontCandidate = background;
				}
				Color lineCandidate = GetLineColor();
				Color fillCandidate = GetFillBaseColor();
				float fontDistance = BrightnessDistance(fontCandidate, background);
				float lineDistance = BrightnessDistance(lineCandidate, background);
				float fillDistance = BrightnessDistance(fillCandidate, background);
				if (fontDistance > lineDistance && fontDistance > fillDistance)
				{
					result = fontCandidate;
				}
				else if (lineDistance > fontDistance && lineDistance > fillDistance)
				{
					result = lineCandidate;
				}
				else
				{
					result = fillCandidate;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Uses the fill-matrix index as a 1-based position into the sheet's ids. A style-less theme,
	/// index 0, or an index past the end yields a fresh white-filled ThemedShapeStyle, which keeps
	/// callers such as GetFontColor working without a real entry.
	/// </summary>
	public CollectionItem GetFontEntry()
	{
		int index = GetFillMatrixIndex();
		if (HasNoStyle() || index == 0)
		{
			ThemedShapeStyle style = new ThemedShapeStyle(null);
			style.SetFillColor(Color.White);
			return style;
		}
		ItemCollection5 ids = GetStyleSheet().GetIds();
		if (index > ids.Count)
		{
			ThemedShapeStyle fallback = new ThemedShapeStyle(null);
			fallback.SetFillColor(Color.White);
			return fallback;
		}
		return ids[index - 1];
	}

	/// <summary>
	/// Only ThemedShapeStyle entries produce a color; it is resolved with the shape's fill color
	/// value as the Default fallback. Any other entry type gives Color.Empty.
	/// </summary>
	public Color GetFontColor()
	{
		CollectionItem entry = GetFontEntry();
		if (entry is ThemedShapeStyle)
		{
			ThemedShapeStyle style = (ThemedShapeStyle)entry;
			return ResolveFillColor(style.GetFillColor(), style.GetStyleSet());
		}
		return Color.Empty;
	}

	public Color GetFontColorResolved()
	{
		Color result = GetFontColor();
		if ((variation & 8) > 0)
		{
			result = AdjustContrast(result);
		}
		return result;
	}

	/// <summary>
	/// Index 0 means no weight. Any other index is treated as 1-based into the format scheme, and
	/// the entry's Left value is returned.
	/// </summary>
	public int GetLineWeight()
	{
		int index = GetFillMatrixIndex();
		if (index == 0)
		{
			return 0;
		}
		return GetFormatScheme()[index - 1].Left();
	}

	/// <summary>
	/// Connector-like shapes always get null; other shapes take the context of their effects-matrix
	/// style entry when one exists.
	/// </summary>
	public ShapeLayout2 GetFontFormat()
	{
		if (!ThemeModel.IsConnectorLike(shape))
		{
			NodeContext2 lineStyle = GetLineStyle();
			if (lineStyle != null)
			{
				return lineStyle.GetContext();
			}
		}
		return null;
	}
}
/// <summary>
/// Named string record whose name comes from the string table and whose record id is fixed. One
/// constructor parses it from a byte array at an offset, and the other creates it empty.
/// </summary>
internal sealed class ThemeSchemeData : NamedStringRecord
{
	public ThemeSchemeData(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231418474), 1073742055)
	{
	}

	public ThemeSchemeData()
		: base(StringTable.GetString2(-231418474), 1073742055)
	{
	}
}
/// <summary>
/// Holds one theme's color, effect and font schemes, variant sets, format scheme, and fill and line
/// style lists. It applies them to shadows, characters and line ends according to a shape's
/// ThemeProps.
/// </summary>
internal sealed class ThemeModel
{
	/// <summary>
	/// Context node named by the theme's root name that links back to its owning model; every part
	/// of the model is created under it.
	/// </summary>
	internal sealed class ThemeModelContext : ParentContext
	{
		private ThemeModel owner;

		internal ThemeModelContext(ThemeModel model, ParentContext parent)
			: base(model.GetThemeRootName(), parent)
		{
			owner = model;
		}

		internal ThemeModelContext(ThemeModel model)
			: this(model, null)
		{
		}
	}

	private ParentContext context;

	private string displayName;

	private int revision;

	private Guid themeId;

	private ColorScheme colorScheme;

	private NamedItemContainer effectScheme;

	private NodeContext3 majorFontScheme;

	private NodeContext3 minorFontScheme;

	private ItemCollection8 variantSets;

	private ItemCollection7 formatScheme;

	private ObjectContext fillStyles;

	private ListContainer lineStyles;

	private DocumentPart themeOverrides;

	internal string exportName;

	public ThemeModel(ParentContext parent)
	{
		// The context must exist before Initialize runs, because every part's constructor receives
		// GetContext().
		context = new ThemeModelContext(this, parent);
		Initialize();
	}

	private void Initialize()
	{
		colorScheme = new ColorScheme(GetContext());
		effectScheme = new NamedItemContainer(GetContext());
		majorFontScheme = new NodeContext3(GetContext(), StringTable.GetString2(-231281925));
		minorFontScheme = new NodeContext3(GetContext(), StringTable.GetString2(-231282043));
		variantSets = new ItemCollection8(GetContext());
		formatScheme = new ItemCollection7(GetContext());
		fillStyles = new ObjectContext(GetContext());
		lineStyles = new ListContainer(GetContext());
	}

	public DocumentPart ThemeOverrides()
	{
		return themeOverrides;
	}

	public void ThemeOverrides(DocumentPart value)
	{
		themeOverrides = value;
	}

	public string DisplayName()
	{
		return displayName;
	}

	public void DisplayName(string value)
	{
		displayName = value;
	}

	public int Revision()
	{
		return revision;
	}

	public void Revision(int value)
	{
		revision = value;
	}

	public Guid ThemeId()
	{
		return themeId;
	}

	public void ThemeId(Guid value)
	{
		themeId = value;
	}

	public ColorScheme ColorScheme()
	{
		return colorScheme;
	}

	public NamedItemContainer EffectScheme()
	{
		return effectScheme;
	}

	public NodeContext3 MajorFontScheme()
	{
		return majorFontScheme;
	}

	public NodeContext3 MinorFontScheme()
	{
		return minorFontScheme;
	}

	public ItemCollection8 VariantSets()
	{
		return variantSets;
	}

	public ItemCollection7 FormatScheme()
	{
		return formatScheme;
	}

	public ObjectContext FillStyles()
	{
		return fillStyles;
	}

	public ListContainer LineStyles()
	{
		return lineStyles;
	}

	/// <summary>
	/// Shares the other model's color scheme, font schemes, effect scheme and variant sets by
	/// reference and copies the revision. It builds a new format-scheme collection and adds the
	/// other model's items to it. Display name, theme id, fill styles, line styles, overrides and
	/// export name are left as they were.
	/// </summary>
	public void CopyFrom(ThemeModel other)
	{
		colorScheme = other.ColorScheme();
		minorFontScheme = other.minorFontScheme;
		majorFontScheme = other.majorFontScheme;
		effectScheme = other.effectScheme;
		revision = other.revision;
		variantSets = other.variantSets;
		formatScheme = new ItemCollection7(GetContext());
		foreach (PositionedNode item in other.FormatScheme())
		{
			FormatScheme().AddItem(item);
		}
	}

	/// <summary>
	/// Always sets the shadow's secondary color to the scheme's thirteenth color. Fill matrix 1, 2
	/// or 6 stops there, and so do 0, negative values and 7 to 99, since no later branch matches
	/// them.
	/// </summary>
	public void ApplyFillTheme(ShadowStyle shadow, ThemeProps props)
	{
		shadow.ShadowSecondaryColor(ColorScheme().ThirteenthColor());
		if (props.QuickStyleFillMatrix.Value >= 1 && props.QuickStyleFillMatrix.Value <= 6 && props.QuickStyleFillMatrix.Value != 3 && props.QuickStyleFillMatrix.Value != 4 && props.QuickStyleFillMatrix.Value != 5)
		{
			return;
		}
		if (props.QuickStyleFillMatrix.Value >= 100 || props.QuickStyleFillMatrix.Value == 3 || props.QuickStyleFillMatrix.Value == 4 || props.QuickStyleFillMatrix.Value == 5)
		{
			// The smaller of fill color and fill matrix is used, except that matrix 3, 4, 5 or 100
			// prefers a fill color of 100 or more. With fill color 102 and matrix 101, the index
			// is 101 (palette second color). With matrix 100, the index is 102 (palette third
			// color).
			int colorIndex = ((props.QuickStyleFillColor.Value < props.QuickStyleFillMatrix.Value) ? props.QuickStyleFillColor.Value : props.QuickStyleFillMatrix.Value);
			if (props.QuickStyleFillMatrix.Value == 4 || props.QuickStyleFillMatrix.Value == 5 || props.QuickStyleFillMatrix.Value == 3 || props.QuickStyleFillMatrix.Value == 100)
			{
				if (props.QuickStyleFillColor.Value >= 100)
				{
					colorIndex = props.QuickStyleFillColor.Value;
				}
			}
			shadow.ShadowColor(GetVariantColor(colorIndex, props.VariationColorIndex.Value));
		}
		if (props.QuickStyleFillMatrix.Value >= 100 && props.QuickStyleFillMatrix.Value <= 103 && props.VariationStyleIndex.Value >= 0 && props.VariationStyleIndex.Value <= 3 && VariantSets().Count > 0)
		{
			ApplyFillVariant(shadow, props.QuickStyleFillMatrix.Value, props.VariationStyleIndex.Value);
		}
	}

	public void ApplyFontTheme(Aspose.Diagram.Char character, ThemeProps props, bool useSecondary)
	{
		ApplyFontStyle(character, props.QuickStyleFontMatrix.Value, props.VariationStyleIndex.Value, useSecondary);
	}

	/// <summary>
	/// Subtracts 101 from the line color, so 102 becomes index 1 (the scheme's secondary color). It
	/// then sets the line weight to a third of its current value.
	/// </summary>
	public void ApplyLineTheme(ArrowEndSpec line, ThemeProps props)
	{
		line.ApplyLine(GetVariantColor(props.QuickStyleLineColor.Value - 101, props.VariationColorIndex.Value));
		line.ApplyLine(line.GetLineWeight() / 3f);
	}

	/// <summary>
	/// Only values that are not at their default are applied: the color goes through
	/// GetVariantColor, and the matrix goes through ApplyLineStyle.
	/// </summary>
	public void ApplyLineTheme(ArrowEndSpec line, ThemeProps props, bool useSecondary)
	{
		if (!props.QuickStyleLineColor.IsDefault)
		{
			line.ApplyLine(GetVariantColor(props.QuickStyleLineColor.Value, props.VariationColorIndex.Value));
		}
		if (!props.QuickStyleLineMatrix.IsDefault)
		{
			ApplyLineStyle(line, props.QuickStyleLineMatrix.Value, props.VariationStyleIndex.Value, useSecondary);
		}
	}

	/// <summary>
	/// Writes the same preset number into all five scheme indices.
	/// </summary>
	internal static void SetPresetTheme(ThemeProps props, PresetThemeValue preset)
	{
		int value = (int)preset;
		props.ThemeIndex.Value = value;
		props.ColorSchemeIndex.Value = value;
		props.EffectSchemeIndex.Value = value;
		props.ConnectorSchemeIndex.Value = value;
		props.FontSchemeIndex.Value = value;
	}

	/// <summary>
	/// Writes the same preset number into both the color and the style variation index.
	/// </summary>
	internal static void SetPresetVariant(ThemeProps props, PresetThemeVariantValue preset)
	{
		int value = (int)preset;
		props.VariationColorIndex.Value = value;
		props.VariationStyleIndex.Value = value;
	}

	/// <summary>
	/// Writes the same preset number into all eight quick-style color and matrix values.
	/// </summary>
	internal static void SetPresetQuickStyle(ThemeProps props, PresetQuickStyleValue preset)
	{
		int value = (int)preset;
		props.QuickStyleLineColor.Value = value;
		props.QuickStyleFillColor.Value = value;
		props.QuickStyleShadowColor.Value = value;
		props.QuickStyleFontColor.Value = value;
		props.QuickStyleLineMatrix.Value = value;
		props.QuickStyleFillMatrix.Value = value;
		props.QuickStyleEffectsMatrix.Value = value;
		props.QuickStyleFontMatrix.Value = value;
	}

	/// <summary>
	/// Creates the shape's theme properties if needed. The color preset goes to the four color
	/// values and the style preset to the four matrix values. Connector-like shapes cap the style
	/// matrix: anything above 3 becomes 1.
	/// </summary>
	internal static void ApplyPresetStyle(Shape shape, PresetStyleMatricsValue styleMatrix, PresetColorMatricsValue colorMatrix)
	{
		ThemeProps themeProps = shape.GetOrCreateThemeProps();
		int value = (int)colorMatrix;
		int matrix = (int)styleMatrix;
		if (IsConnectorLike(shape) && matrix > 3)
		{
			matrix = 1;
		}
		themeProps.QuickStyleLineColor.Value = value;
		themeProps.QuickStyleFillColor.Value = value;
		themeProps.QuickStyleShadowColor.Value = value;
		themeProps.QuickStyleFontColor.Value = value;
		themeProps.QuickStyleLineMatrix.Value = matrix;
		themeProps.QuickStyleFillMatrix.Value = matrix;
		themeProps.QuickStyleEffectsMatrix.Value = matrix;
		themeProps.QuickStyleFontMatrix.Value = matrix;
	}

	/// <summary>
	/// A shape counts as connector-like if it or its master is one-dimensional, or if a user cell
	/// with a particular name holds a particular value; otherwise the shape's own IsConnectorShape
	/// decides.
	/// </summary>
	internal static bool IsConnectorLike(Shape shape)
	{
		bool isOneD = shape.OneD || (shape.MasterShape != null && shape.MasterShape.OneD);
		User user = shape.Users.FindByName(StringTable.GetString2(-231364518));
		bool isMarked = user != null && user.Value.Val == StringTable.GetString2(-231283140);
		if (!isMarked && !isOneD)
		{
			return shape.IsConnectorShape();
		}
		return true;
	}

	internal static string FormatThemeName(int index)
	{
		return StringTable.GetString2(-231283196) + index + StringTable.GetString2(-231451811);
	}

	/// <summary>
	/// Strips a 200 or 100 offset from the matrix (203 becomes 3, 102 becomes 2). An invalid set or
	/// variant falls back to index 0. The entry's fifth index is 1-based into the fill styles: the
	/// secondary list is used only when it holds that position, and otherwise the primary list. An
	/// explicit color is written as HTML; otherwise the color comes from the scheme slot named by
	/// the reference's color kind.
	/// </summary>
	private void ApplyFontStyle(Aspose.Diagram.Char character, int matrix, int variant, bool useSecondary)
	{
		int offset = ((matrix >= 100) ? 100 : 0);
		offset = ((matrix >= 200) ? 200 : offset);
		matrix -= offset;
		ShapeStyleSet styleSet = (VariantSets().IsValidIndex(matrix) ? VariantSets()[matrix] : VariantSets()[0]);
		IndexSet indexSet = (styleSet.GetStyleEntries().IsValidIndex(variant) ? styleSet.GetStyleEntries()[variant] : styleSet.GetStyleEntries()[0]);
		int fontIndex = indexSet.FifthIndex();
		ColorStyleEntry entry = null;
		entry = ((!useSecondary) ? FillStyles().Primary()[fontIndex - 1] : ((!FillStyles().Secondary().IsValidIndex(fontIndex - 1)) ? FillStyles().Primary()[fontIndex - 1] : FillStyles().Secondary()[fontIndex - 1]));
		if (entry.GetColor() != Color.Empty)
		{
			character.Color.Value = DiagramValueConverter.FormatHtmlColor(entry.GetColor());
			return;
		}
		Color color = GetSchemeColor(entry.GetColorRef().GetFillStyle());
		character.Color.Value = DiagramValueConverter.FormatHtmlColor(color);
	}

	/// <summary>
	/// Unlike ApplyFontStyle, an invalid set or variant does not fall back: the index becomes
	/// int.MinValue, and in the default unchecked context lineIndex - 1 then wraps to int.MaxValue.
	/// With the secondary list and a known index that it does not hold, a fixed arrow type 4,
	/// medium size and weight 1 are applied instead of settings.
	/// </summary>
	private void ApplyLineStyle(ArrowEndSpec line, int matrix, int variant, bool useSecondary)
	{
		int offset = ((matrix >= 100) ? 100 : 0);
		offset = ((matrix >= 200) ? 200 : offset);
		matrix -= offset;
		ShapeStyleSet styleSet = (VariantSets().IsValidIndex(matrix) ? VariantSets()[matrix] : null);
		IndexSet indexSet = ((styleSet != null && styleSet.GetStyleEntries().IsValidIndex(variant)) ? styleSet.GetStyleEntries()[variant] : null);
		int lineIndex = ((indexSet != null) ? indexSet.ThirdIndex() : int.MinValue);
		ArrowSettings settings = null;
		if (useSecondary)
		{
			if (LineStyles().GetSecondaryList().IsValidIndex(lineIndex - 1))
			{
				settings = LineStyles().GetSecondaryList()[lineIndex - 1];
			}
			else if (lineIndex != int.MinValue)
			{
				line.ApplyArrowType(4);
				line.ApplyArrowSize(ArrowSizeValue.Medium);
				line.ApplyLine(1);
			}
		}
		else
		{
			settings = ((!LineStyles().GetPrimaryList().IsValidIndex(lineIndex - 1)) ? null : LineStyles().GetPrimaryList()[lineIndex - 1]);
		}
		if (settings != null)
		{
			// Begin size, color, type, end size, weight and rounding are applied in this order
			// through the overloaded ApplyArrowSize and ApplyLine calls.
			line.ApplyArrowSize(settings.GetArrowStyle().GetBeginArrowSize());
			line.ApplyLine(settings.GetArrowStyle().GetLineColor());
			line.ApplyArrowType(settings.GetArrowStyle().GetArrowType());
			line.ApplyArrowSize(settings.GetArrowStyle().GetEndArrowSize());
			line.ApplyLine(settings.GetArrowStyle().GetLineWeight());
			line.ApplyRounding((float)settings.GetArrowStyle().GetRounding());
		}
	}

	/// <summary>
	/// Applies only when the index is valid in the minor font scheme's names. The size is divided
	/// by the EMU-per-point constant and then by 72.
	/// </summary>
	internal void ApplyLineWidth(ArrowEndSpec line, int index)
	{
		TextOptions options = null;
		if (MinorFontScheme().GetNames().IsValidIndex(index))
		{
			options = MinorFontScheme().GetNames()[index];
			line.ApplyLine(options.Size() / (float)DateConstants2.EmuPerPoint / 72f);
		}
	}

	/// <summary>
	/// Same settings transfer as ApplyLineStyle but without rounding; it uses a 0-based index into
	/// the secondary line-style list only, and does nothing when the index is invalid.
	/// </summary>
	internal void ApplyArrowStyle(ArrowEndSpec line, int index)
	{
		ArrowSettings settings = null;
		if (LineStyles().GetSecondaryList().IsValidIndex(index))
		{
			settings = LineStyles().GetSecondaryList()[index];
		}
		if (settings != null)
		{
			line.ApplyArrowSize(settings.GetArrowStyle().GetBeginArrowSize());
			line.ApplyLine(settings.GetArrowStyle().GetLineColor());
			line.ApplyArrowType(settings.GetArrowStyle().GetArrowType());
			line.ApplyArrowSize(settings.GetArrowStyle().GetEndArrowSize());
			line.ApplyLine(settings.GetArrowStyle().GetLineWeight());
		}
	}

	/// <summary>
	/// Strips the 100 or 200 offset as the other style methods do. It relies on ApplyFillTheme
	/// having checked that the variant is 0 to 3 and that variant sets exist, and it returns early
	/// when the format index is past the scheme's end.
	/// </summary>
	private void ApplyFillVariant(ShadowStyle shadow, int matrix, int variant)
	{
		int offset = ((matrix >= 100) ? 100 : 0);
		offset = ((matrix >= 200) ? 200 : offset);
		matrix -= offset;
		ShapeStyleSet styleSet = VariantSets()[matrix];
		IndexSet indexSet = styleSet.GetStyleEntries()[variant];
		int formatIndex = indexSet.SecondIndex();
		if (formatIndex >= FormatScheme().Count)
		{
			return;
		}
		_ = FormatScheme()[formatIndex];
	}

	/// <summary>
	/// Returns Empty when the color scheme has no palettes; an invalid variant uses the first
	/// palette. Values 0 to 8 pick fixed scheme slots, 100 to 106 and 200 to 206 both pick the same
	/// palette colors, and anything else gives Empty. This differs from GetThemeColorByIndex, which
	/// falls back to the fifth slot.
	/// </summary>
	private Color GetVariantColor(int colorIndex, int variant)
	{
		if (colorScheme.Items().Count == 0)
		{
			return Color.Empty;
		}
		ColorSettings palette = (colorScheme.Items().IsValidIndex(variant) ? colorScheme.Items()[variant] : colorScheme.Items()[0]);
		switch (colorIndex)
		{
		case 0:
			return colorScheme.PrimaryColor();
		case 1:
			return colorScheme.SecondaryColor();
		case 2:
			return colorScheme.FifthColor();
		case 3:
			return colorScheme.SixthColor();
		case 4:
			return colorScheme.SeventhColor();
		case 5:
			return colorScheme.EighthColor();
		case 6:
			return colorScheme.NinthColor();
		case 7:
			return colorScheme.TenthColor();
		case 8:
			return colorScheme.ThirteenthColor();
		case 100:
		case 200:
			return palette.FirstColor();
		case 101:
		case 201:
			return palette.SecondColor();
		case 102:
		case 202:
			return palette.ThirdColor();
		case 103:
		case 203:
			return palette.FourthColor();
		case 104:
		case 204:
			return palette.FifthColor();
		case 105:
		case 205:
			return palette.SixthColor();
		case 106:
		case 206:
			return palette.SeventhColor();
		default:
			return Color.Empty;
		}
	}

	/// <summary>
	/// Same slot mapping as ShapeStyle2.ResolveColorRef, except that Default takes the first entry
	/// of the owning diagram's Colors collection.
	/// </summary>
	private Color GetSchemeColor(ColorKind kind)
	{
		switch (kind)
		{
		case ColorKind.Accent1:
			return ColorScheme().FifthColor();
		case ColorKind.Accent2:
			return ColorScheme().SixthColor();
		case ColorKind.Accent3:
			return ColorScheme().SeventhColor();
		case ColorKind.Accent4:
			return ColorScheme().EighthColor();
		case ColorKind.Accent5:
			return ColorScheme().NinthColor();
		case ColorKind.Accent6:
			return ColorScheme().TenthColor();
		case ColorKind.Background1:
		case ColorKind.Background2:
			return ColorScheme().ThirteenthColor();
		case ColorKind.Dark1:
			return ColorScheme().PrimaryColor();
		case ColorKind.Dark2:
			return ColorScheme().ThirdColor();
		case ColorKind.FollowedHyperlink:
			return ColorScheme().TwelfthColor();
		case ColorKind.Hyperlink:
			return ColorScheme().EleventhColor();
		case ColorKind.Light1:
			return ColorScheme().SecondaryColor();
		case ColorKind.Light2:
			return ColorScheme().FourthColor();
		case ColorKind.Default:
			return GetDiagram().Colors[0].Color;
		default:
			return Color.Empty;
		}
	}

	/// <summary>
	/// Assumes the context's grandparent is a DiagramHolder; the explicit cast throws
	/// InvalidCastException otherwise.
	/// </summary>
	private Diagram GetDiagram()
	{
		Diagram.DiagramHolder holder = (Diagram.DiagramHolder)GetContext().GetParent().GetParent();
		return holder.GetDiagram();
	}

	internal bool HasPendingChanges()
	{
		return false;
	}

	internal ParentContext GetContext()
	{
		return context;
	}

	/// <summary>
	/// Called from ThemeModelContext's constructor, so it must not depend on any field that
	/// Initialize sets.
	/// </summary>
	internal string GetThemeRootName()
	{
		return StringTable.GetString2(-231282109);
	}
}
/// <summary>
/// Named string record like ThemeSchemeData, with its own string-table name and fixed record id.
/// </summary>
internal sealed class ThemeVariationData : NamedStringRecord
{
	public ThemeVariationData(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231447800), 1073742027)
	{
	}

	public ThemeVariationData()
		: base(StringTable.GetString2(-231447800), 1073742027)
	{
	}
}
internal sealed class NamedSheetItem : DocumentNode2
{
	internal int index;

	internal bool flag;

	internal NamedSheetItem(RecordKind2 kind, ElementKind2 element, string name)
		: base(kind, element, name)
	{
	}
}
/// <summary>
/// Reads one shape-data property from a segment's bytes into a Prop. Fields come from fixed
/// offsets, and names come from the style collection by id.
/// </summary>
internal sealed class ShapeDataPropWriter : FormulaRecordReader
{
	private Prop prop;

	private BlockSegment segment;

	private byte[] data;

	private DocumentContext2 context;

	private LocalizedNameCollection names;

	private StyleCollection2 styles;

	public ShapeDataPropWriter(DocumentContext2 context, Prop prop, BlockSegment segment, LocalizedNameCollection names, StyleCollection2 styles)
		: base(context, segment.GetData(), prop.GetOwner(), 26, names)
	{
		this.prop = prop;
		this.segment = segment;
		data = segment.GetData();
		this.context = context;
		this.names = names;
		this.styles = styles;
	}

	protected override void OnEndRead()
	{
		// Records shorter than 25 bytes carry no cell bit set, so no formulas or references are
		// resolved.
		if (data.Length < 25)
		{
			return;
		}
		// Two-byte cell bit set at offsets 23 and 24. Each ResolveUnitFormula below receives a
		// different mask from it (1, 32, 128, 64, 16384, 32768), paired with a cell index and the
		// master's matching formula.
		int cellBitSetValue = BinaryConverter.ReadInt16(data, 23);
		// The master counterpart is matched by property ID. It is null when there is no master
		// shape or the master has no props, and every master formula argument is then null.
		Prop masterProp = ((GetMasterShape() == null || GetMasterShape().Props == null) ? null : GetMasterShape().Props.GetProp(prop.ID));
		ResolveUnitFormula(prop.Value.Ufev, masterProp?.Value.Ufev, 0, cellBitSetValue, 1);
		ResolveUnitFormula(prop.Type.Ufe, masterProp?.Type.Ufe, 5, cellBitSetValue, 32);
		ResolveUnitFormula(prop.Verify.Ufe, masterProp?.Verify.Ufe, 6, cellBitSetValue, 128);
		ResolveUnitFormula(prop.Invisible.Ufe, masterProp?.Invisible.Ufe, 7, cellBitSetValue, 64);
		ResolveUnitFormula(prop.LangID.Ufe, masterProp?.LangID.Ufe, 14, cellBitSetValue, 16384);
		ResolveUnitFormula(prop.Calendar.Ufe, masterProp?.Calendar.Ufe, 15, cellBitSetValue, 32768);
		// Reference indices 1 to 4 match the ids passed by ReadPrompt, ReadLabel, ReadFormat and
		// ReadSortKey.
		ResolveUnitReference(prop.Prompt.Ufev, 1);
		ResolveUnitReference(prop.Label.Ufev, 2);
		ResolveUnitReference(prop.Format.Ufe, 3);
		ResolveUnitReference(prop.SortKey.Ufev, 4);
	}

	/// <summary>
	/// Each reader uses its own fixed offset, so these calls depend on the record layout rather
	/// than on their order.
	/// </summary>
	protected override void OnRead()
	{
		ReadId();
		ReadValueCell();
		ReadPrompt();
		ReadLabel();
		ReadFormat();
		ReadSortKey();
		ReadType();
		ReadInvisible();
		ReadVerify();
		ReadLangId();
		ReadCalendar();
	}

	/// <summary>
	/// The ID always comes from the segment header. Name and NameU are set only when the style
	/// collection has an entry for that id, and are otherwise left unchanged.
	/// </summary>
	private void ReadId()
	{
		prop.ID = segment.GetHeader().GetId();
		EntryData entry = styles.FindById(segment.GetHeader().GetId());
		if (entry != null)
		{
			prop.Name = entry.GetName();
			prop.NameU = entry.GetValue();
		}
	}

	private void ReadValueCell()
	{
		// The value cell is parsed by a UnitValueRecord over the whole record with fixed arguments
		// 1, 0 and 26, processed in normal mode.
		new UnitValueRecord(context, prop.Value, prop.GetOwner(), data, names, 1, 0, 26).ProcessMode(ExecutionMode.Normal);
	}

	private void ReadPrompt()
	{
		// The four string-like cells sit at offsets 9, 11, 13 and 15, two bytes apart, tagged 1 to
		// 4 in the same order.
		ReadValue(prop.Prompt, 9, 1);
	}

	private void ReadLabel()
	{
		ReadValue(prop.Label, 11, 2);
	}

	private void ReadFormat()
	{
		ReadValue(prop.Format, 13, 3);
	}

	private void ReadSortKey()
	{
		ReadValue(prop.SortKey, 15, 4);
	}

	private void ReadType()
	{
		// The type is a single byte at offset 17, cast directly to the enum without range
		// checking.
		prop.Type.Value = (TypePropValue)data[17];
	}

	private void ReadInvisible()
	{
		// Invisible and Verify are single-byte cells at offsets 18 and 19.
		ReadValue(prop.Invisible, 18);
	}

	private void ReadVerify()
	{
		ReadValue(prop.Verify, 19);
	}

	private void ReadLangId()
	{
		// The language id uses the sized reader at offset 20, and the next field starts at 22.
		ReadSizedValue(prop.LangID, 20);
	}

	private void ReadCalendar()
	{
		// The calendar is a single byte at offset 22, cast directly to the enum, just before the
		// cell bit set at 23.
		prop.Calendar.Value = (CalendarValue)data[22];
	}
}
