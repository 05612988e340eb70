/*
 * Builds the built-in timeline styles, six light and six dark, as TimelineStyle objects made of
 * per-element Style objects. Most of their colors are workbook theme slots plus tints, not fixed
 * RGB values. Every factory runs the same sequence: construct the TimelineStyle from the
 * workbook's table style and timeline style collections, add whole-table and header-row table
 * elements, the selection label, one style shared by the time level and both period labels, two
 * gradient-filled time block states, and a solid fill for the selected block space. Light n and
 * Dark n use theme color 3 + n for borders and highlights, so the first of each uses 4 and the
 * sixth uses 9. Light1's header border and selection label color set it apart; otherwise a light
 * and dark style with the same number differ only in their two time block gradients. Nothing is
 * cached, so every call returns a new object graph.
 */
using System.Drawing;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Tables;

namespace Aspose.Cells.Timelines;

/// <summary>
/// Holds only static factories with no fields, so calls share no state and can run in any order.
/// Every method reads sheets.TableStyles before anything else, so a null sheets fails at once with
/// a NullReferenceException, before any style is built.
/// </summary>
internal class BuiltInTimelineStyleHelper
{
	/// <summary>
	/// Builds TimeSlicerStyleLight1 around theme color 4. It is the only factory whose header row
	/// gets a border and whose selection label uses theme color 1 rather than the style's own theme
	/// color. The other light factories repeat its remaining steps with theme colors 5 through 9.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleLight1(WorksheetCollection sheets)
	{
		// The constructor gets the workbook's table style collection, the style name and the
		// timeline style collection; every later Add call fills this one object before it is
		// returned.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleLight1", sheets.TimelineStyles);
		Style style = null;
		// Each element gets a newly constructed Style from the same workbook, so settings made for
		// one element never carry over into the next one.
		style = new Style(sheets);
		// SetColor takes a theme slot and a tint instead of an RGB value, so the color follows the
		// workbook theme; tint 0.0 leaves theme color 1 unchanged.
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// The whole-table background is the one fixed RGB color in the style, Color.White from
		// System.Drawing, and it is the same in all twelve factories.
		style.BackgroundColor = Color.White;
		// Four thin borders, at indices 3, 4, 5 and 0, all take theme color 4 with no tint; the
		// theme index is what changes from one factory to the next.
		style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
		// Whole table and header row are added through the overload that takes a
		// TableStyleElementType plus the argument 1, unlike the timeline-specific elements below,
		// which use the two-argument overload.
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		// Header text is bold and 11 point, the largest size in the style; the selection label
		// steps down to 10 and the time labels to 9.
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// This header border is unique to Light1: none of the other eleven factories sets a border
		// on its header row.
		style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// A negative tint darkens and a positive tint lightens, with 0 meaning the plain theme
		// color, as in SpreadsheetML; here theme color 1 is darkened by about 0.25 for the
		// selection label.
		style.SetColor(0, ColorType.Theme, 1, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		// Theme color 1 lightened by about 0.5 at 9 point becomes the muted text shared by the
		// time level and both period labels.
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		style.Font.Size = 9;
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		// The same Style instance is passed to all three Add calls, so these three elements
		// receive identical settings from a single object.
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Selected time blocks use a linear gradient at 90 degrees with two stops. Positions[i]
		// pairs with Colors[i], so both arrays must keep the same length, here 2.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 4);
		// The start stop is theme color 4 lightened by about 0.6. The end stop below has no tint,
		// so the fill runs from a pale shade at position 0.0 to the full theme color at 1.0.
		internalColor.Tint = 0.5999938962981048;
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 4);
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		// ToStyleGradientFill applies the finished gradient description to the fresh style, which
		// is then registered for the selected time block.
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks reuse the same gradient shape and angle, but both stops carry one
		// color, so the fill shows no visible change across the block.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		// Theme color 0 darkened by about 0.15 is the neutral unselected shade shared by all six
		// light styles; the dark styles use about 0.25 instead.
		internalColor3.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The space between selected blocks uses a solid pattern fill instead of a gradient, built
		// through DataPatternFill rather than DataCellGradientFill.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 4);
		// Theme color 4 lightened by about 0.4 sits between the gradient's pale start (about 0.6)
		// and its untinted end.
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 4);
		internalColor6.Tint = 0.3999755851924192;
		// Foreground and background get equal colors, so the result is the same whichever of the
		// two the solid pattern displays.
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		// The pattern fill is applied to style before Add, so the style is complete when it is
		// handed to the timeline style.
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// The finished style is returned without being stored by this class, so a second call
		// builds a separate instance with the same content.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleLight2 with theme color 5, following 3 + 2. It differs from Light1 in
	/// two steps: the header row has no border, and the selection label takes theme color 5 instead
	/// of theme color 1.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleLight2(WorksheetCollection sheets)
	{
		// The name and the theme index 5 are what set this factory apart from the other light
		// ones.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleLight2", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// All four thin borders use theme color 5 with no tint, matching the highlight color used
		// further down.
		style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// The header row gets bold 11 point text in theme color 1 and, unlike Light1, no border.
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label now uses the style's own theme color, 5, darkened by about 0.25,
		// instead of the darkened body text color that Light1 uses.
		style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		// The three time-label elements again share one 9 point Style with theme color 1 lightened
		// by about 0.5.
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// The selected block gradient starts at theme color 5 lightened by about 0.6 at position
		// 0.0 and ends at plain theme color 5 at 1.0.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 5);
		internalColor.Tint = 0.5999938962981048;
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 5);
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks keep the neutral theme color 0 at tint about -0.15 on both stops, the
		// same in every light style regardless of theme index.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space is solid theme color 5 lightened by about 0.4, with identical
		// foreground and background colors.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 5);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 5);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns a new TimeSlicerStyleLight2 object each time the method is called.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleLight3 with theme color 6, since 3 + 3 = 6. Apart from the name and
	/// that index, each step matches Light2.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleLight3(WorksheetCollection sheets)
	{
		// Only the name string and the theme index tie this style to its slot among the light
		// styles.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleLight3", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// The borders move to theme color 6; the border indices and the thin weight stay the same
		// as in every factory.
		style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
		// Whole table: white background, theme color 1 text with no tint, four thin theme color 6
		// borders.
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// The header row again gets only bold 11 point theme color 1 text, with no border.
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 6 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		// Time level, period label 1 and period label 2 share this one 9 point Style.
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Like every light style, only the first gradient stop is tinted (about 0.6 lighter); the
		// second keeps theme color 6 as it is.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 6);
		internalColor.Tint = 0.5999938962981048;
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 6);
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		// The gradient is applied to a fresh Style so it does not overwrite the time-label style
		// that was built above.
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// The unselected gradient uses no theme-6 color at all, only theme color 0 darkened by
		// about 0.15 on both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The solid fill for the selected block space uses theme color 6 lightened by about 0.4 as
		// both of its colors.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 6);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 6);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Hands back the newly built TimeSlicerStyleLight3.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleLight4 with theme color 7, following 3 + 4. It has the same structure
	/// as Light2 and Light3.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleLight4(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleLight4; everything keyed to the theme color below uses index
		// 7.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleLight4", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// All four thin borders take theme color 7 with tint 0.0.
		style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// The header row gets bold 11 point text in theme color 1 and no border.
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses 10 point text in theme color 7 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		// One 9 point Style in theme color 1 lightened by about 0.5 covers all three time-label
		// elements.
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// The selected gradient runs from theme color 7 lightened by about 0.6 to plain theme
		// color 7 at 90 degrees.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 7);
		internalColor.Tint = 0.5999938962981048;
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 7);
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// The unselected gradient uses the same theme color 0 with tint about -0.15 at both stops
		// as the other light styles.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space gets a solid pattern using theme color 7 at tint about 0.4 for
		// both foreground and background.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 7);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 7);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns a new TimeSlicerStyleLight4 each time.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleLight5 with theme color 8, following 3 + 5. Apart from that index and
	/// its name, each step is the same as Light4.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleLight5(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleLight5, which pairs with theme index 8.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleLight5", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Theme color 8 with no tint for the four thin borders.
		style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// The header row is bold 11 point theme color 1 text without a border, as in all factories
		// except Light1.
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 8 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Two stops at 0.0 and 1.0: theme color 8 lightened by about 0.6, then plain theme color
		// 8.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 8);
		internalColor.Tint = 0.5999938962981048;
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 8);
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks: theme color 0 darkened by about 0.15 at both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// Solid fill for the selected block space: theme color 8 lightened by about 0.4 for both
		// of its colors.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 8);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 8);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleLight5.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleLight6 with theme color 9, following 3 + 6, the highest theme index
	/// this class uses. Its structure matches the other light styles from Light2 onward.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleLight6(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleLight6; theme color 9 drives the borders, selection label,
		// gradient and block spacing.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleLight6", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// The four thin borders use theme color 9 without tint.
		style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 9 darkened by about 0.25 at 10 point.
		style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Selected blocks: theme color 9 lightened by about 0.6 at 0.0, fading to plain theme
		// color 9 at 1.0.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 9);
		internalColor.Tint = 0.5999938962981048;
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 9);
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks: the same neutral theme color 0 at tint about -0.15 on both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.1499984740745262;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space uses solid theme color 9 at tint about 0.4.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 9);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 9);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleLight6.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleDark1 with theme color 4, like Light1, but without Light1's header
	/// border, and with its selection label in theme color 4. Its two time block gradients differ
	/// from those of every light style.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleDark1(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleDark1; the dark series uses the same 3 + n theme numbering as
		// the light series.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleDark1", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// Despite the dark name, the whole-table background is still Color.White, with thin theme
		// color 4 borders, exactly as in Light1.
		style.BackgroundColor = Color.White;
		style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// Unlike Light1, the Dark1 header row has no border.
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label takes theme color 4 darkened by about 0.25, where Light1 used theme
		// color 1.
		style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// The selected gradient reverses the light pattern: the first stop is untinted and the
		// second is darkened, so the block ends darker instead of starting paler.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 4);
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 4);
		// A tint of about -0.5 darkens theme color 4 at position 1.0; the first stop has no tint,
		// so it shows plain theme color 4.
		internalColor2.Tint = -0.499984740745262;
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks still use one color on both stops, but with the deeper tint of about
		// -0.25 instead of the light styles' -0.15.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space does not follow the darker gradient: it keeps the light styles'
		// solid theme color 4 at tint about 0.4.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 4);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 4);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns a new TimeSlicerStyleDark1 on every call.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleDark2 with theme color 5. It matches Light2 except for its two time
	/// block gradients.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleDark2(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleDark2; theme index 5 follows from 3 + 2.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleDark2", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Thin borders in theme color 5 with no tint, same as Light2.
		style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 5 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// The selected gradient starts at plain theme color 5 and ends at theme color 5 darkened
		// by about 0.5.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 5);
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 5);
		internalColor2.Tint = -0.499984740745262;
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// The unselected gradient uses theme color 0 darkened by about 0.25 at both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space uses solid theme color 5 lightened by about 0.4, the same as
		// Light2.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 5);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 5);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleDark2.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleDark3 with theme color 6. Its steps match Dark2 except for the theme
	/// index and the name.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleDark3(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleDark3, paired with theme index 6.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleDark3", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// The four thin borders use theme color 6 with no tint.
		style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label is 10 point text in theme color 6 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Selected blocks: plain theme color 6 at 0.0, darkened by about 0.5 at 1.0.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 6);
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 6);
		internalColor2.Tint = -0.499984740745262;
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks: theme color 0 at tint about -0.25 on both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The solid fill for the selected block space is theme color 6 at tint about 0.4.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 6);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 6);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleDark3.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleDark4 with theme color 7, using the same dark recipe as Dark2 and
	/// Dark3.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleDark4(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleDark4; theme index 7 follows from 3 + 4.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleDark4", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Borders: thin, theme color 7, tint 0.0.
		style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 7 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Selected gradient: plain theme color 7 at the start, theme color 7 darkened by about 0.5
		// at the end.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 7);
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 7);
		internalColor2.Tint = -0.499984740745262;
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks: theme color 0 darkened by about 0.25, the same on both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space is solid theme color 7 lightened by about 0.4.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 7);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 7);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleDark4.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleDark5 with theme color 8, using the same dark recipe with that one
	/// index changed.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleDark5(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleDark5, paired with theme index 8.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleDark5", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Thin borders in theme color 8 with no tint.
		style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 8 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Selected blocks: plain theme color 8 at 0.0, darkened by about 0.5 at 1.0.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 8);
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 8);
		internalColor2.Tint = -0.499984740745262;
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks: theme color 0 at tint about -0.25 on both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space is solid theme color 8 at tint about 0.4.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 8);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 8);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleDark5.
		return timelineStyle;
	}

	/// <summary>
	/// Builds TimeSlicerStyleDark6 with theme color 9, the last dark style, using the same recipe
	/// as Dark2 through Dark5.
	/// </summary>
	internal static TimelineStyle CreateTimelineStyleDark6(WorksheetCollection sheets)
	{
		// Style name TimeSlicerStyleDark6; theme index 9 follows from 3 + 6.
		TimelineStyle timelineStyle = new TimelineStyle(sheets.TableStyles, "TimeSlicerStyleDark6", sheets.TimelineStyles);
		Style style = null;
		style = new Style(sheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Borders: thin, theme color 9, no tint.
		style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
		style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
		style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
		style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
		timelineStyle.Add(TableStyleElementType.WholeTable, 1, style);
		style = new Style(sheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		timelineStyle.Add(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(sheets);
		// The selection label uses theme color 9 darkened by about 0.25.
		style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
		style.Font.Size = 10;
		timelineStyle.Add(TimelineStyleElementType.SelectionLabel, style);
		style = new Style(sheets);
		style.Font.Size = 9;
		style.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
		timelineStyle.Add(TimelineStyleElementType.TimeLevel, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel1, style);
		timelineStyle.Add(TimelineStyleElementType.PeriodLabel2, style);
		// Selected gradient: plain theme color 9 at the start, darkened by about 0.5 at the end.
		DataCellGradientFill dataCellGradientFill = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill.Positions[0] = 0.0;
		InternalColor internalColor = new InternalColor(bTransparent: false);
		internalColor.SetInnerColor(ColorType.Theme, 9);
		dataCellGradientFill.Colors[0] = internalColor;
		dataCellGradientFill.Positions[1] = 1.0;
		InternalColor internalColor2 = new InternalColor(bTransparent: false);
		internalColor2.SetInnerColor(ColorType.Theme, 9);
		internalColor2.Tint = -0.499984740745262;
		dataCellGradientFill.Colors[1] = internalColor2;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill, style);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlock, style);
		// Unselected blocks: theme color 0 darkened by about 0.25 at both stops.
		DataCellGradientFill dataCellGradientFill2 = new DataCellGradientFill
		{
			Degree = 90,
			Positions = new double[2],
			Colors = new InternalColor[2]
		};
		dataCellGradientFill2.Positions[0] = 0.0;
		InternalColor internalColor3 = new InternalColor(bTransparent: false);
		internalColor3.SetInnerColor(ColorType.Theme, 0);
		internalColor3.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[0] = internalColor3;
		dataCellGradientFill2.Positions[1] = 1.0;
		InternalColor internalColor4 = new InternalColor(bTransparent: false);
		internalColor4.SetInnerColor(ColorType.Theme, 0);
		internalColor4.Tint = -0.249977111117893;
		dataCellGradientFill2.Colors[1] = internalColor4;
		style = new Style(sheets);
		DataCellGradientFill.ToStyleGradientFill(dataCellGradientFill2, style);
		timelineStyle.Add(TimelineStyleElementType.UnselectedTimeBlock, style);
		style = new Style(sheets);
		// The selected block space is solid theme color 9 lightened by about 0.4, with matching
		// foreground and background colors.
		DataPatternFill dataPatternFill = new DataPatternFill();
		dataPatternFill.PatternType = "solid";
		InternalColor internalColor5 = new InternalColor(bTransparent: false);
		internalColor5.SetInnerColor(ColorType.Theme, 9);
		internalColor5.Tint = 0.3999755851924192;
		InternalColor internalColor6 = new InternalColor(bTransparent: false);
		internalColor6.SetInnerColor(ColorType.Theme, 9);
		internalColor6.Tint = 0.3999755851924192;
		dataPatternFill.FgInternalColor = internalColor5;
		dataPatternFill.BgInternalColor = internalColor6;
		dataPatternFill.SetDataToStyle(style, false);
		timelineStyle.Add(TimelineStyleElementType.SelectedTimeBlockSpace, style);
		// Returns the new TimeSlicerStyleDark6.
		return timelineStyle;
	}
}
