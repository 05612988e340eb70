/*
 * Maps spreadsheet formatting, image and drawing enum values to label strings read from
 * StringTable, and also supplies two fixed preset arrays and one integer code table. Every method
 * is static and is a single switch or array literal with no shared state, so callers can use them
 * in any order. Unmatched values fall back differently per method: most give string.Empty, two
 * give a specific table entry, one gives null and one gives the code 9. Border styles and
 * background patterns each have two label methods drawing on different table entries, so callers
 * must pick the one that matches their output.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Aspose.Cells;
using Aspose.Cells.Drawing;
internal sealed class FormatLabels
{
	/// <summary>
	/// Maps each border line style to a table label. None and any value outside the listed cases
	/// share one table entry, so an unknown style comes out labelled exactly like no border.
	/// Contrast CellBorderStyleName, which uses other entries and returns string.Empty for unknown
	/// values.
	/// </summary>
	internal static string CellBorderLabel(CellBorderType c)
	{
		return c switch
		{
			CellBorderType.None => StringTable.GetString(-301365065), 
			CellBorderType.Thin => StringTable.GetString(-301404517), 
			CellBorderType.Medium => StringTable.GetString(-301404534), 
			CellBorderType.Dashed => StringTable.GetString(-301404424), 
			CellBorderType.Dotted => StringTable.GetString(-301404434), 
			CellBorderType.Thick => StringTable.GetString(-301404452), 
			CellBorderType.Double => StringTable.GetString(-301404478), 
			CellBorderType.Hair => StringTable.GetString(-301404617), 
			CellBorderType.MediumDashed => StringTable.GetString(-301404645), 
			CellBorderType.DashDot => StringTable.GetString(-301404664), 
			CellBorderType.MediumDashDot => StringTable.GetString(-301404548), 
			CellBorderType.DashDotDot => StringTable.GetString(-301404569), 
			CellBorderType.MediumDashDotDot => StringTable.GetString(-301404593), 
			CellBorderType.SlantedDashDot => StringTable.GetString(-301404234), 
			_ => StringTable.GetString(-301365065), 
		};
	}

	/// <summary>
	/// None and any unlisted pattern both give string.Empty, so a caller that tests for empty
	/// cannot tell an unknown pattern from no fill. Solid reuses the same table entry that
	/// CellBorderLabel returns for None, which makes that entry serve both enums. Contrast
	/// BackgroundPatternName, where None has its own table entry.
	/// </summary>
	internal static string BackgroundLabel(BackgroundType c)
	{
		return c switch
		{
			BackgroundType.None => string.Empty, 
			BackgroundType.Solid => StringTable.GetString(-301365065), 
			BackgroundType.Gray75 => StringTable.GetString(-301404271), 
			BackgroundType.Gray50 => StringTable.GetString(-301404285), 
			BackgroundType.Gray25 => StringTable.GetString(-301404163), 
			BackgroundType.Gray12 => StringTable.GetString(-301404177), 
			BackgroundType.Gray6 => StringTable.GetString(-301404200), 
			BackgroundType.HorizontalStripe => StringTable.GetString(-301404216), 
			BackgroundType.VerticalStripe => StringTable.GetString(-301404354), 
			BackgroundType.ReverseDiagonalStripe => StringTable.GetString(-301404372), 
			BackgroundType.DiagonalStripe => StringTable.GetString(-301404406), 
			BackgroundType.DiagonalCrosshatch => StringTable.GetString(-301404296), 
			BackgroundType.ThickDiagonalCrosshatch => StringTable.GetString(-301404305), 
			BackgroundType.ThinHorizontalStripe => StringTable.GetString(-301404336), 
			BackgroundType.ThinVerticalStripe => StringTable.GetString(-301404999), 
			BackgroundType.ThinReverseDiagonalStripe => StringTable.GetString(-301405022), 
			BackgroundType.ThinDiagonalStripe => StringTable.GetString(-301405053), 
			BackgroundType.ThinHorizontalCrosshatch => StringTable.GetString(-301404940), 
			BackgroundType.ThinDiagonalCrosshatch => StringTable.GetString(-301404962), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// Builds a new 25-element array on every call, so a caller may reorder or overwrite it without
	/// affecting later calls. The 24 named presets are listed alphabetically and Unknown is always
	/// last, at index 24; for example Fire sits at index 7 and Wheat at index 23. A loop over the
	/// named presets alone should stop at Length - 1.
	/// </summary>
	internal static GradientPresetType[] GradientPresets()
	{
		return new GradientPresetType[25]
		{
			GradientPresetType.Brass,
			GradientPresetType.CalmWater,
			GradientPresetType.Chrome,
			GradientPresetType.ChromeII,
			GradientPresetType.Daybreak,
			GradientPresetType.Desert,
			GradientPresetType.EarlySunset,
			GradientPresetType.Fire,
			GradientPresetType.Fog,
			GradientPresetType.Gold,
			GradientPresetType.GoldII,
			GradientPresetType.Horizon,
			GradientPresetType.LateSunset,
			GradientPresetType.Mahogany,
			GradientPresetType.Moss,
			GradientPresetType.Nightfall,
			GradientPresetType.Ocean,
			GradientPresetType.Parchment,
			GradientPresetType.Peacock,
			GradientPresetType.Rainbow,
			GradientPresetType.RainbowII,
			GradientPresetType.Sapphire,
			GradientPresetType.Silver,
			GradientPresetType.Wheat,
			GradientPresetType.Unknown
		};
	}

	/// <summary>
	/// Same layout as GradientPresets: a fresh 25-element array on each call, 24 textures in
	/// alphabetical order and then Unknown at index 24. For example Oak is at index 11 and WovenMat
	/// at index 23, so an index taken from one call stays valid for the next.
	/// </summary>
	internal static TextureType[] TexturePresets()
	{
		return new TextureType[25]
		{
			TextureType.BlueTissuePaper,
			TextureType.Bouquet,
			TextureType.BrownMarble,
			TextureType.Canvas,
			TextureType.Cork,
			TextureType.Denim,
			TextureType.FishFossil,
			TextureType.Granite,
			TextureType.GreenMarble,
			TextureType.MediumWood,
			TextureType.Newsprint,
			TextureType.Oak,
			TextureType.PaperBag,
			TextureType.Papyrus,
			TextureType.Parchment,
			TextureType.PinkTissuePaper,
			TextureType.PurpleMesh,
			TextureType.RecycledPaper,
			TextureType.Sand,
			TextureType.Stationery,
			TextureType.Walnut,
			TextureType.WaterDroplets,
			TextureType.WhiteMarble,
			TextureType.WovenMat,
			TextureType.Unknown
		};
	}

	/// <summary>
	/// Covers twenty icon-set values, grouped by icon count (eight three-icon sets, five four-icon
	/// sets, four five-icon sets), followed by Stars3, Boxes5 and Triangles3. Any other value
	/// returns string.Empty, so callers should treat empty as meaning no label.
	/// </summary>
	internal static string IconSetLabel(IconSetType c)
	{
		return c switch
		{
			IconSetType.Arrows3 => StringTable.GetString(-301404992), 
			IconSetType.ArrowsGray3 => StringTable.GetString(-301405134), 
			IconSetType.Flags3 => StringTable.GetString(-301405152), 
			IconSetType.Signs3 => StringTable.GetString(-301405165), 
			IconSetType.Symbols3 => StringTable.GetString(-301405170), 
			IconSetType.Symbols32 => StringTable.GetString(-301405057), 
			IconSetType.TrafficLights31 => StringTable.GetString(-301405073), 
			IconSetType.TrafficLights32 => StringTable.GetString(-301405103), 
			IconSetType.Arrows4 => StringTable.GetString(-301404741), 
			IconSetType.ArrowsGray4 => StringTable.GetString(-301404747), 
			IconSetType.Rating4 => StringTable.GetString(-301404773), 
			IconSetType.RedToBlack4 => StringTable.GetString(-301404779), 
			IconSetType.TrafficLights4 => StringTable.GetString(-301404677), 
			IconSetType.Arrows5 => StringTable.GetString(-301404690), 
			IconSetType.ArrowsGray5 => StringTable.GetString(-301404712), 
			IconSetType.Quarters5 => StringTable.GetString(-301404722), 
			IconSetType.Rating5 => StringTable.GetString(-301404866), 
			IconSetType.Stars3 => StringTable.GetString(-301404888), 
			IconSetType.Boxes5 => StringTable.GetString(-301404901), 
			IconSetType.Triangles3 => StringTable.GetString(-301404906), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// Uses an exact switch on a flags enum, so a combined value such as HasAlpha | ReadOnly
	/// matches no case and returns the empty initial result. Only None or a single listed flag gets
	/// a label; callers holding a combined value must test and label each flag separately.
	/// </summary>
	internal static string ImageFlagLabel(ImageFlags c)
	{
		// Stays string.Empty when no case below matches.
		string result = string.Empty;
		switch (c)
		{
		// None is zero, so only a value with no flags set at all reaches this case. It uses the
		// same table entry that CellBorderStyleName and BackgroundPatternName return for None.
		case ImageFlags.None:
			result = StringTable.GetString(-301366022);
			break;
		case ImageFlags.Scalable:
			result = StringTable.GetString(-301404923);
			break;
		case ImageFlags.HasAlpha:
			result = StringTable.GetString(-301404810);
			break;
		case ImageFlags.HasTranslucent:
			result = StringTable.GetString(-301404825);
			break;
		case ImageFlags.PartiallyScalable:
			result = StringTable.GetString(-301404854);
			break;
		case ImageFlags.ColorSpaceRgb:
			result = StringTable.GetString(-301407566);
			break;
		case ImageFlags.ColorSpaceCmyk:
			result = StringTable.GetString(-301407578);
			break;
		case ImageFlags.ColorSpaceGray:
			result = StringTable.GetString(-301407607);
			break;
		case ImageFlags.ColorSpaceYcbcr:
			result = StringTable.GetString(-301407492);
			break;
		case ImageFlags.ColorSpaceYcck:
			result = StringTable.GetString(-301407514);
			break;
		case ImageFlags.HasRealDpi:
			result = StringTable.GetString(-301407543);
			break;
		case ImageFlags.HasRealPixelSize:
			result = StringTable.GetString(-301407688);
			break;
		case ImageFlags.ReadOnly:
			result = StringTable.GetString(-301407711);
			break;
		case ImageFlags.Caching:
			result = StringTable.GetString(-301407726);
			break;
		}
		return result;
	}

	/// <summary>
	/// Gives each listed drawing kind its own table entry. Any value without a case falls through
	/// and keeps the empty initial result.
	/// </summary>
	internal static string DrawingTypeLabel(MsoDrawingType c)
	{
		// Stays string.Empty for any drawing type not listed below.
		string result = string.Empty;
		switch (c)
		{
		case MsoDrawingType.Group:
			result = StringTable.GetString(-301407732);
			break;
		case MsoDrawingType.Line:
			result = StringTable.GetString(-301407617);
			break;
		case MsoDrawingType.Rectangle:
			result = StringTable.GetString(-301407637);
			break;
		case MsoDrawingType.Oval:
			result = StringTable.GetString(-301407654);
			break;
		case MsoDrawingType.Arc:
			result = StringTable.GetString(-301407658);
			break;
		case MsoDrawingType.Chart:
			result = StringTable.GetString(-301430429);
			break;
		case MsoDrawingType.TextBox:
			result = StringTable.GetString(-301407677);
			break;
		case MsoDrawingType.Button:
			result = StringTable.GetString(-301407300);
			break;
		case MsoDrawingType.Picture:
			result = StringTable.GetString(-301407314);
			break;
		case MsoDrawingType.Polygon:
			result = StringTable.GetString(-301407329);
			break;
		case MsoDrawingType.CheckBox:
			result = StringTable.GetString(-301407352);
			break;
		case MsoDrawingType.RadioButton:
			result = StringTable.GetString(-301407233);
			break;
		case MsoDrawingType.Label:
			result = StringTable.GetString(-301407262);
			break;
		case MsoDrawingType.DialogBox:
			result = StringTable.GetString(-301407267);
			break;
		case MsoDrawingType.Spinner:
			result = StringTable.GetString(-301407293);
			break;
		case MsoDrawingType.ScrollBar:
			result = StringTable.GetString(-301407428);
			break;
		case MsoDrawingType.ListBox:
			result = StringTable.GetString(-301407454);
			break;
		case MsoDrawingType.GroupBox:
			result = StringTable.GetString(-301407470);
			break;
		case MsoDrawingType.ComboBox:
			result = StringTable.GetString(-301407487);
			break;
		case MsoDrawingType.Comment:
			result = StringTable.GetString(-301407376);
			break;
		case MsoDrawingType.OleObject:
			result = StringTable.GetString(-301430522);
			break;
		case MsoDrawingType.CellsDrawing:
			result = StringTable.GetString(-301407391);
			break;
		// Unknown has an explicit entry here, so it returns a table label rather than the empty
		// string that unlisted values get.
		case MsoDrawingType.Unknown:
			result = StringTable.GetString(-301407403);
			break;
		}
		return result;
	}

	/// <summary>
	/// Labels the four edge borders, the two diagonals and the inner horizontal and vertical
	/// borders, eight cases in all. Any other value returns string.Empty.
	/// </summary>
	internal static string BorderSideLabel(BorderType c)
	{
		return c switch
		{
			BorderType.LeftBorder => StringTable.GetString(-301407418), 
			BorderType.RightBorder => StringTable.GetString(-301408075), 
			BorderType.TopBorder => StringTable.GetString(-301408101), 
			BorderType.BottomBorder => StringTable.GetString(-301408117), 
			BorderType.DiagonalDown => StringTable.GetString(-301359194), 
			BorderType.DiagonalUp => StringTable.GetString(-301359221), 
			BorderType.Horizontal => StringTable.GetString(-301359640), 
			BorderType.Vertical => StringTable.GetString(-301359649), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// A second naming of the border styles, using different table entries from CellBorderLabel.
	/// Here None maps to its own entry and unlisted values give string.Empty, so None and an
	/// unknown style can be told apart, which CellBorderLabel cannot do.
	/// </summary>
	internal static string CellBorderStyleName(CellBorderType c)
	{
		return c switch
		{
			CellBorderType.None => StringTable.GetString(-301366022), 
			CellBorderType.Thin => StringTable.GetString(-301360711), 
			CellBorderType.Medium => StringTable.GetString(-301360714), 
			CellBorderType.Dashed => StringTable.GetString(-301408008), 
			CellBorderType.Dotted => StringTable.GetString(-301408021), 
			CellBorderType.Thick => StringTable.GetString(-301360735), 
			CellBorderType.Double => StringTable.GetString(-301360985), 
			CellBorderType.Hair => StringTable.GetString(-301408026), 
			CellBorderType.MediumDashed => StringTable.GetString(-301408045), 
			CellBorderType.DashDot => StringTable.GetString(-301360768), 
			CellBorderType.MediumDashDot => StringTable.GetString(-301408064), 
			CellBorderType.DashDotDot => StringTable.GetString(-301360654), 
			CellBorderType.MediumDashDotDot => StringTable.GetString(-301408204), 
			CellBorderType.SlantedDashDot => StringTable.GetString(-301408227), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// Here None maps to a table entry rather than string.Empty, unlike BackgroundLabel, so only an
	/// unlisted pattern yields string.Empty. The arms are not in the same order as in
	/// BackgroundLabel (Gray50 before Gray75, Gray12 and Gray6 last), but a switch matches by
	/// value, so the order has no effect.
	/// </summary>
	internal static string BackgroundPatternName(BackgroundType c)
	{
		return c switch
		{
			BackgroundType.None => StringTable.GetString(-301366022), 
			BackgroundType.Solid => StringTable.GetString(-301359684), 
			BackgroundType.Gray50 => StringTable.GetString(-301359717), 
			BackgroundType.Gray75 => StringTable.GetString(-301359722), 
			BackgroundType.Gray25 => StringTable.GetString(-301359704), 
			BackgroundType.HorizontalStripe => StringTable.GetString(-301408256), 
			BackgroundType.VerticalStripe => StringTable.GetString(-301408151), 
			BackgroundType.ReverseDiagonalStripe => StringTable.GetString(-301408164), 
			BackgroundType.DiagonalStripe => StringTable.GetString(-301407816), 
			BackgroundType.DiagonalCrosshatch => StringTable.GetString(-301407837), 
			BackgroundType.ThickDiagonalCrosshatch => StringTable.GetString(-301407862), 
			BackgroundType.ThinHorizontalStripe => StringTable.GetString(-301407756), 
			BackgroundType.ThinVerticalStripe => StringTable.GetString(-301407791), 
			BackgroundType.ThinReverseDiagonalStripe => StringTable.GetString(-301407944), 
			BackgroundType.ThinDiagonalStripe => StringTable.GetString(-301407976), 
			BackgroundType.ThinHorizontalCrosshatch => StringTable.GetString(-301407993), 
			BackgroundType.ThinDiagonalCrosshatch => StringTable.GetString(-301407904), 
			BackgroundType.Gray12 => StringTable.GetString(-301407933), 
			BackgroundType.Gray6 => StringTable.GetString(-301406530), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// FontStyle is a flags enum with Regular as zero, so only a single style matches. A combined
	/// value such as Bold | Italic falls to the default and returns string.Empty.
	/// </summary>
	internal static string FontStyleLabel(FontStyle c)
	{
		return c switch
		{
			FontStyle.Regular => StringTable.GetString(-301406550), 
			FontStyle.Bold => StringTable.GetString(-301406556), 
			FontStyle.Italic => StringTable.GetString(-301406575), 
			FontStyle.Underline => StringTable.GetString(-301406580), 
			FontStyle.Strikeout => StringTable.GetString(-301406468), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// Five value kinds get their own table entries; every other CellValueType value shares the one
	/// fallback entry rather than an empty string.
	/// </summary>
	internal static string CellValueTypeLabel(CellValueType c)
	{
		return c switch
		{
			CellValueType.IsBool => StringTable.GetString(-301369149), 
			CellValueType.IsDateTime => StringTable.GetString(-301369282), 
			CellValueType.IsError => StringTable.GetString(-301369299), 
			CellValueType.IsNull => StringTable.GetString(-301369313), 
			CellValueType.IsNumeric => StringTable.GetString(-301369334), 
			_ => StringTable.GetString(-301369222), 
		};
	}

	/// <summary>
	/// Returns a distinct code from 1 to 11 for each listed function, for example Average gives 1,
	/// Count 2 and Varp 11. Sum gives 9, and so does any unlisted value, so an unknown function is
	/// coded as if it were Sum.
	/// </summary>
	internal static int ConsolidationFunctionCode(ConsolidationFunction c)
	{
		return c switch
		{
			ConsolidationFunction.Sum => 9, 
			ConsolidationFunction.Count => 2, 
			ConsolidationFunction.Average => 1, 
			ConsolidationFunction.Max => 4, 
			ConsolidationFunction.Min => 5, 
			ConsolidationFunction.Product => 6, 
			ConsolidationFunction.CountNums => 3, 
			ConsolidationFunction.StdDev => 7, 
			ConsolidationFunction.StdDevp => 8, 
			ConsolidationFunction.Var => 10, 
			ConsolidationFunction.Varp => 11, 
			_ => 9, 
		};
	}

	/// <summary>
	/// Unlike ConsolidationFunctionCode, which falls back to Sum's code, an unlisted function
	/// returns null here instead of a string. Callers must check for null before using the name.
	/// </summary>
	internal static string ConsolidationFunctionName(ConsolidationFunction c)
	{
		return c switch
		{
			ConsolidationFunction.Sum => StringTable.GetString(-301406484), 
			ConsolidationFunction.Count => StringTable.GetString(-301406502), 
			ConsolidationFunction.Average => StringTable.GetString(-301340356), 
			ConsolidationFunction.Max => StringTable.GetString(-301406506), 
			ConsolidationFunction.Min => StringTable.GetString(-301406516), 
			ConsolidationFunction.Product => StringTable.GetString(-301406662), 
			ConsolidationFunction.CountNums => StringTable.GetString(-301406668), 
			ConsolidationFunction.StdDev => StringTable.GetString(-301406693), 
			ConsolidationFunction.StdDevp => StringTable.GetString(-301406699), 
			ConsolidationFunction.Var => StringTable.GetString(-301406714), 
			ConsolidationFunction.Varp => StringTable.GetString(-301406596), 
			_ => null, 
		};
	}
}
