/*
 * Exposes the string-valued style properties of a CssStyle through the binding layer. The
 * constructor hands the BindingContext to BindingBase, GetMapName supplies the map's name, and
 * DefineProperties gives the registrar one getter and one setter per property. Every registration
 * has the same shape: a name fetched from StringTable, ValueKind.String, a getter that wraps the
 * property's current value with ToResult, and a setter that turns the incoming ResultValue payload
 * into a string with Convert.ChangeType before assigning it. Reads and writes go straight to the
 * CssStyle instance passed to each delegate, and the map stores no property values of its own.
 */
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Binds CssStyle as the target type of BindingBase, so each getter and setter registered below
/// receives the CssStyle instance being read or written as its first argument.
/// </summary>
internal sealed class CssPropertyMap : BindingBase<CssStyle>
{
	/// <summary>
	/// Holds no state of its own. The context goes unchanged to the BindingBase constructor, so the
	/// caller decides whether several maps share one context.
	/// </summary>
	public CssPropertyMap(BindingContext context)
		: base(context)
	{
	}

	/// <summary>
	/// Returns the text that StringTable holds under a fixed key, not a literal. The key must stay
	/// paired with this map, because a different key yields a different name. A fresh lookup
	/// happens on each call and nothing is cached here.
	/// </summary>
	[SpecialName]
	public override string GetMapName()
	{
		return StringTable.GetString(1666650068);
	}

	/// <summary>
	/// Fills the registrar with one entry per CssStyle property. Each entry stands alone: a getter
	/// reads the property when asked, and a setter overwrites it without checking the CSS text and
	/// without touching any other entry. To add a property, add one more Register call of the same
	/// shape with its own StringTable key and the same property named in both delegates. Keep
	/// ValueKind.String so the declared kind matches the string conversion in the setter.
	/// </summary>
	protected override void DefineProperties(BindingRegistry<CssStyle>.Registrar registrar)
	{
		// Every call below takes the registered name first, then the value kind, then the getter
		// and then the setter. The getter reads d.Azimuth each time it runs, so the next read sees
		// any later assignment without registering again.
		registrar.Register(StringTable.GetString(1666560024), ValueKind.String, (CssStyle d) => ToResult(d.Azimuth), delegate(CssStyle d, ResultValue value)
		{
			// Convert.ChangeType with typeof(string) returns a string payload as it is and returns
			// null for a null payload. It turns any IConvertible value into text using the current
			// culture, so an int 5 becomes "5". A payload that is neither a string nor
			// IConvertible throws InvalidCastException, and the property keeps its old value
			// because the assignment never runs.
			d.Azimuth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Background and the five BackgroundAttachment to BackgroundRepeat entries after it are
		// separate registrations. Writing Background through this map assigns only d.Background
		// and leaves the longhand properties as they were, and writing a longhand does not change
		// Background.
		registrar.Register(StringTable.GetString(1666537373), ValueKind.String, (CssStyle d) => ToResult(d.Background), delegate(CssStyle d, ResultValue value)
		{
			d.Background = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666650095), ValueKind.String, (CssStyle d) => ToResult(d.BackgroundAttachment), delegate(CssStyle d, ResultValue value)
		{
			d.BackgroundAttachment = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// A color is stored as whatever text the conversion produces. A numeric payload becomes
		// its digits, and nothing here checks that the result is a valid CSS color.
		registrar.Register(StringTable.GetString(1666649988), ValueKind.String, (CssStyle d) => ToResult(d.BackgroundColor), delegate(CssStyle d, ResultValue value)
		{
			d.BackgroundColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666650014), ValueKind.String, (CssStyle d) => ToResult(d.BackgroundImage), delegate(CssStyle d, ResultValue value)
		{
			d.BackgroundImage = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666650024), ValueKind.String, (CssStyle d) => ToResult(d.BackgroundPosition), delegate(CssStyle d, ResultValue value)
		{
			d.BackgroundPosition = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649935), ValueKind.String, (CssStyle d) => ToResult(d.BackgroundRepeat), delegate(CssStyle d, ResultValue value)
		{
			d.BackgroundRepeat = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Border, BorderCollapse, BorderColor, BorderSpacing, BorderStyle, BorderWidth, the four
		// side shorthands and the twelve side-and-aspect entries are all flat strings with no link
		// between them in this map. Setting BorderTop does not split its text into BorderTopColor,
		// BorderTopStyle and BorderTopWidth.
		registrar.Register(StringTable.GetString(1666564085), ValueKind.String, (CssStyle d) => ToResult(d.Border), delegate(CssStyle d, ResultValue value)
		{
			d.Border = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649944), ValueKind.String, (CssStyle d) => ToResult(d.BorderCollapse), delegate(CssStyle d, ResultValue value)
		{
			d.BorderCollapse = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649971), ValueKind.String, (CssStyle d) => ToResult(d.BorderColor), delegate(CssStyle d, ResultValue value)
		{
			d.BorderColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649857), ValueKind.String, (CssStyle d) => ToResult(d.BorderSpacing), delegate(CssStyle d, ResultValue value)
		{
			d.BorderSpacing = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649885), ValueKind.String, (CssStyle d) => ToResult(d.BorderStyle), delegate(CssStyle d, ResultValue value)
		{
			d.BorderStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Each side group from here on is registered in top, right, bottom, left order, and each
		// delegate pair names exactly one side. Copying a block and forgetting to rename one of
		// the two properties would make the entry read one side and write another.
		registrar.Register(StringTable.GetString(1666649899), ValueKind.String, (CssStyle d) => ToResult(d.BorderTop), delegate(CssStyle d, ResultValue value)
		{
			d.BorderTop = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649915), ValueKind.String, (CssStyle d) => ToResult(d.BorderRight), delegate(CssStyle d, ResultValue value)
		{
			d.BorderRight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649289), ValueKind.String, (CssStyle d) => ToResult(d.BorderBottom), delegate(CssStyle d, ResultValue value)
		{
			d.BorderBottom = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649318), ValueKind.String, (CssStyle d) => ToResult(d.BorderLeft), delegate(CssStyle d, ResultValue value)
		{
			d.BorderLeft = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// The color, style and width groups that follow repeat the side order, four entries each,
		// and every setter writes only its own side and aspect.
		registrar.Register(StringTable.GetString(1666649333), ValueKind.String, (CssStyle d) => ToResult(d.BorderTopColor), delegate(CssStyle d, ResultValue value)
		{
			d.BorderTopColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649216), ValueKind.String, (CssStyle d) => ToResult(d.BorderRightColor), delegate(CssStyle d, ResultValue value)
		{
			d.BorderRightColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649241), ValueKind.String, (CssStyle d) => ToResult(d.BorderBottomColor), delegate(CssStyle d, ResultValue value)
		{
			d.BorderBottomColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649265), ValueKind.String, (CssStyle d) => ToResult(d.BorderLeftColor), delegate(CssStyle d, ResultValue value)
		{
			d.BorderLeftColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649163), ValueKind.String, (CssStyle d) => ToResult(d.BorderTopStyle), delegate(CssStyle d, ResultValue value)
		{
			d.BorderTopStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649190), ValueKind.String, (CssStyle d) => ToResult(d.BorderRightStyle), delegate(CssStyle d, ResultValue value)
		{
			d.BorderRightStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649215), ValueKind.String, (CssStyle d) => ToResult(d.BorderBottomStyle), delegate(CssStyle d, ResultValue value)
		{
			d.BorderBottomStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649111), ValueKind.String, (CssStyle d) => ToResult(d.BorderLeftStyle), delegate(CssStyle d, ResultValue value)
		{
			d.BorderLeftStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649121), ValueKind.String, (CssStyle d) => ToResult(d.BorderTopWidth), delegate(CssStyle d, ResultValue value)
		{
			d.BorderTopWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649148), ValueKind.String, (CssStyle d) => ToResult(d.BorderRightWidth), delegate(CssStyle d, ResultValue value)
		{
			d.BorderRightWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649557), ValueKind.String, (CssStyle d) => ToResult(d.BorderBottomWidth), delegate(CssStyle d, ResultValue value)
		{
			d.BorderBottomWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649581), ValueKind.String, (CssStyle d) => ToResult(d.BorderLeftWidth), delegate(CssStyle d, ResultValue value)
		{
			d.BorderLeftWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// BorderWidth is registered after the per-side widths, away from BorderColor and
		// BorderStyle, but it is still its own entry with the same getter and setter shape.
		registrar.Register(StringTable.GetString(1666649479), ValueKind.String, (CssStyle d) => ToResult(d.BorderWidth), delegate(CssStyle d, ResultValue value)
		{
			d.BorderWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Bottom, Left, Right and Top are offset properties, separate from BorderBottom,
		// MarginBottom and PaddingBottom despite the shared word. Each reads and writes only the
		// property it names.
		registrar.Register(StringTable.GetString(1666487807), ValueKind.String, (CssStyle d) => ToResult(d.Bottom), delegate(CssStyle d, ResultValue value)
		{
			d.Bottom = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649493), ValueKind.String, (CssStyle d) => ToResult(d.CaptionSide), delegate(CssStyle d, ResultValue value)
		{
			d.CaptionSide = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666487530), ValueKind.String, (CssStyle d) => ToResult(d.Clear), delegate(CssStyle d, ResultValue value)
		{
			d.Clear = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495175), ValueKind.String, (CssStyle d) => ToResult(d.Clip), delegate(CssStyle d, ResultValue value)
		{
			d.Clip = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Color is plain text like every other entry here, so callers get back exactly the string
		// that was stored, not a parsed color.
		registrar.Register(StringTable.GetString(1666506896), ValueKind.String, (CssStyle d) => ToResult(d.Color), delegate(CssStyle d, ResultValue value)
		{
			d.Color = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666498353), ValueKind.String, (CssStyle d) => ToResult(d.Content), delegate(CssStyle d, ResultValue value)
		{
			d.Content = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Counter values arrive as text. An int payload 2 is stored as "2" through the
		// current-culture conversion, and a string such as "item 1" is kept as it is because
		// nothing parses it.
		registrar.Register(StringTable.GetString(1666649507), ValueKind.String, (CssStyle d) => ToResult(d.CounterIncrement), delegate(CssStyle d, ResultValue value)
		{
			d.CounterIncrement = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649532), ValueKind.String, (CssStyle d) => ToResult(d.CounterReset), delegate(CssStyle d, ResultValue value)
		{
			d.CounterReset = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Cue, CueAfter and CueBefore follow the same shorthand-then-longhand layout as
		// Background. They are three separate entries, and none of them updates the others.
		registrar.Register(StringTable.GetString(1666536605), ValueKind.String, (CssStyle d) => ToResult(d.Cue), delegate(CssStyle d, ResultValue value)
		{
			d.Cue = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649417), ValueKind.String, (CssStyle d) => ToResult(d.CueAfter), delegate(CssStyle d, ResultValue value)
		{
			d.CueAfter = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649434), ValueKind.String, (CssStyle d) => ToResult(d.CueBefore), delegate(CssStyle d, ResultValue value)
		{
			d.CueBefore = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495180), ValueKind.String, (CssStyle d) => ToResult(d.Cursor), delegate(CssStyle d, ResultValue value)
		{
			d.Cursor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495199), ValueKind.String, (CssStyle d) => ToResult(d.Direction), delegate(CssStyle d, ResultValue value)
		{
			d.Direction = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495215), ValueKind.String, (CssStyle d) => ToResult(d.Display), delegate(CssStyle d, ResultValue value)
		{
			d.Display = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666541656), ValueKind.String, (CssStyle d) => ToResult(d.Elevation), delegate(CssStyle d, ResultValue value)
		{
			d.Elevation = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649450), ValueKind.String, (CssStyle d) => ToResult(d.EmptyCells), delegate(CssStyle d, ResultValue value)
		{
			d.EmptyCells = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Float is string-typed like the rest despite its name. A double payload 1.5 is stored as
		// text rather than rejected.
		registrar.Register(StringTable.GetString(1666649465), ValueKind.String, (CssStyle d) => ToResult(d.Float), delegate(CssStyle d, ResultValue value)
		{
			d.Float = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Font and the seven entries after it, FontFamily through FontWeight, are independent.
		// Assigning Font does not reset or derive any of them, and assigning one of them does not
		// rebuild Font.
		registrar.Register(StringTable.GetString(1666507118), ValueKind.String, (CssStyle d) => ToResult(d.Font), delegate(CssStyle d, ResultValue value)
		{
			d.Font = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649354), ValueKind.String, (CssStyle d) => ToResult(d.FontFamily), delegate(CssStyle d, ResultValue value)
		{
			d.FontFamily = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666649369), ValueKind.String, (CssStyle d) => ToResult(d.FontSize), delegate(CssStyle d, ResultValue value)
		{
			d.FontSize = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// A fractional payload here depends on the current culture. The double 0.5 becomes "0.5"
		// where the decimal separator is a dot and "0,5" where it is a comma, because this
		// ChangeType overload formats with the current culture.
		registrar.Register(StringTable.GetString(1666649386), ValueKind.String, (CssStyle d) => ToResult(d.FontSizeAdjust), delegate(CssStyle d, ResultValue value)
		{
			d.FontSizeAdjust = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646725), ValueKind.String, (CssStyle d) => ToResult(d.FontStretch), delegate(CssStyle d, ResultValue value)
		{
			d.FontStretch = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646739), ValueKind.String, (CssStyle d) => ToResult(d.FontStyle), delegate(CssStyle d, ResultValue value)
		{
			d.FontStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646755), ValueKind.String, (CssStyle d) => ToResult(d.FontVariant), delegate(CssStyle d, ResultValue value)
		{
			d.FontVariant = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// A numeric weight passed as the int 700 is stored as "700", and the text "bold" is kept
		// as it is. Both end up as plain strings with nothing marking which form was used.
		registrar.Register(StringTable.GetString(1666646769), ValueKind.String, (CssStyle d) => ToResult(d.FontWeight), delegate(CssStyle d, ResultValue value)
		{
			d.FontWeight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495068), ValueKind.String, (CssStyle d) => ToResult(d.Height), delegate(CssStyle d, ResultValue value)
		{
			d.Height = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495087), ValueKind.String, (CssStyle d) => ToResult(d.Left), delegate(CssStyle d, ResultValue value)
		{
			d.Left = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646656), ValueKind.String, (CssStyle d) => ToResult(d.LetterSpacing), delegate(CssStyle d, ResultValue value)
		{
			d.LetterSpacing = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// LineHeight is another place where a double payload picks up the culture's decimal
		// separator, so 1.5 may be stored as "1.5" or "1,5".
		registrar.Register(StringTable.GetString(1666646684), ValueKind.String, (CssStyle d) => ToResult(d.LineHeight), delegate(CssStyle d, ResultValue value)
		{
			d.LineHeight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// ListStyle and its Image, Position and Type entries repeat the shorthand pattern. An
		// image value is kept as the given text, and nothing here loads or resolves it.
		registrar.Register(StringTable.GetString(1666646699), ValueKind.String, (CssStyle d) => ToResult(d.ListStyle), delegate(CssStyle d, ResultValue value)
		{
			d.ListStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646715), ValueKind.String, (CssStyle d) => ToResult(d.ListStyleImage), delegate(CssStyle d, ResultValue value)
		{
			d.ListStyleImage = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646614), ValueKind.String, (CssStyle d) => ToResult(d.ListStylePosition), delegate(CssStyle d, ResultValue value)
		{
			d.ListStylePosition = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646638), ValueKind.String, (CssStyle d) => ToResult(d.ListStyleType), delegate(CssStyle d, ResultValue value)
		{
			d.ListStyleType = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Margin and the four side margins are five separate strings. Setting Margin to a
		// four-part value does not hand the parts to MarginTop, MarginRight, MarginBottom and
		// MarginLeft.
		registrar.Register(StringTable.GetString(1666495029), ValueKind.String, (CssStyle d) => ToResult(d.Margin), delegate(CssStyle d, ResultValue value)
		{
			d.Margin = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646650), ValueKind.String, (CssStyle d) => ToResult(d.MarginTop), delegate(CssStyle d, ResultValue value)
		{
			d.MarginTop = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646538), ValueKind.String, (CssStyle d) => ToResult(d.MarginRight), delegate(CssStyle d, ResultValue value)
		{
			d.MarginRight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646552), ValueKind.String, (CssStyle d) => ToResult(d.MarginBottom), delegate(CssStyle d, ResultValue value)
		{
			d.MarginBottom = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646581), ValueKind.String, (CssStyle d) => ToResult(d.MarginLeft), delegate(CssStyle d, ResultValue value)
		{
			d.MarginLeft = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646980), ValueKind.String, (CssStyle d) => ToResult(d.MarkerOffset), delegate(CssStyle d, ResultValue value)
		{
			d.MarkerOffset = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646993), ValueKind.String, (CssStyle d) => ToResult(d.Marks), delegate(CssStyle d, ResultValue value)
		{
			d.Marks = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// MaxHeight, MaxWidth, MinHeight and MinWidth are stored without being compared to Height,
		// Width or each other. A minimum larger than its maximum is accepted as given.
		registrar.Register(StringTable.GetString(1666647013), ValueKind.String, (CssStyle d) => ToResult(d.MaxHeight), delegate(CssStyle d, ResultValue value)
		{
			d.MaxHeight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666647029), ValueKind.String, (CssStyle d) => ToResult(d.MaxWidth), delegate(CssStyle d, ResultValue value)
		{
			d.MaxWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646918), ValueKind.String, (CssStyle d) => ToResult(d.MinHeight), delegate(CssStyle d, ResultValue value)
		{
			d.MinHeight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646934), ValueKind.String, (CssStyle d) => ToResult(d.MinWidth), delegate(CssStyle d, ResultValue value)
		{
			d.MinWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Orphans and Widows hold counts in CSS but are strings here. An int payload 3 becomes
		// "3", and a string such as "three" is stored unchanged because no parsing happens.
		registrar.Register(StringTable.GetString(1666485321), ValueKind.String, (CssStyle d) => ToResult(d.Orphans), delegate(CssStyle d, ResultValue value)
		{
			d.Orphans = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Outline and its Color, Style and Width entries are four independent strings, in the same
		// shorthand-then-longhand layout as Border.
		registrar.Register(StringTable.GetString(1666484113), ValueKind.String, (CssStyle d) => ToResult(d.Outline), delegate(CssStyle d, ResultValue value)
		{
			d.Outline = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646951), ValueKind.String, (CssStyle d) => ToResult(d.OutlineColor), delegate(CssStyle d, ResultValue value)
		{
			d.OutlineColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646964), ValueKind.String, (CssStyle d) => ToResult(d.OutlineStyle), delegate(CssStyle d, ResultValue value)
		{
			d.OutlineStyle = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646849), ValueKind.String, (CssStyle d) => ToResult(d.OutlineWidth), delegate(CssStyle d, ResultValue value)
		{
			d.OutlineWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495420), ValueKind.String, (CssStyle d) => ToResult(d.Overflow), delegate(CssStyle d, ResultValue value)
		{
			d.Overflow = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Padding and its four sides behave like the margin group: five separate entries with no
		// splitting of a multi-part Padding value.
		registrar.Register(StringTable.GetString(1666495309), ValueKind.String, (CssStyle d) => ToResult(d.Padding), delegate(CssStyle d, ResultValue value)
		{
			d.Padding = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646878), ValueKind.String, (CssStyle d) => ToResult(d.PaddingTop), delegate(CssStyle d, ResultValue value)
		{
			d.PaddingTop = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646893), ValueKind.String, (CssStyle d) => ToResult(d.PaddingRight), delegate(CssStyle d, ResultValue value)
		{
			d.PaddingRight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646906), ValueKind.String, (CssStyle d) => ToResult(d.PaddingBottom), delegate(CssStyle d, ResultValue value)
		{
			d.PaddingBottom = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646806), ValueKind.String, (CssStyle d) => ToResult(d.PaddingLeft), delegate(CssStyle d, ResultValue value)
		{
			d.PaddingLeft = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Page, PageBreakAfter, PageBreakBefore and PageBreakInside are separate entries. Each
		// getter and setter pair touches only the property it names.
		registrar.Register(StringTable.GetString(1666488256), ValueKind.String, (CssStyle d) => ToResult(d.Page), delegate(CssStyle d, ResultValue value)
		{
			d.Page = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646820), ValueKind.String, (CssStyle d) => ToResult(d.PageBreakAfter), delegate(CssStyle d, ResultValue value)
		{
			d.PageBreakAfter = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666485742), ValueKind.String, (CssStyle d) => ToResult(d.PageBreakBefore), delegate(CssStyle d, ResultValue value)
		{
			d.PageBreakBefore = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646847), ValueKind.String, (CssStyle d) => ToResult(d.PageBreakInside), delegate(CssStyle d, ResultValue value)
		{
			d.PageBreakInside = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Pause, PauseAfter and PauseBefore mirror the Cue group. A numeric duration payload such
		// as the int 20 is stored as "20" with no unit added.
		registrar.Register(StringTable.GetString(1666533770), ValueKind.String, (CssStyle d) => ToResult(d.Pause), delegate(CssStyle d, ResultValue value)
		{
			d.Pause = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646217), ValueKind.String, (CssStyle d) => ToResult(d.PauseAfter), delegate(CssStyle d, ResultValue value)
		{
			d.PauseAfter = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646232), ValueKind.String, (CssStyle d) => ToResult(d.PauseBefore), delegate(CssStyle d, ResultValue value)
		{
			d.PauseBefore = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Pitch and PitchRange, like the other speech entries that follow, accept any text or
		// convertible value and keep it as the resulting string.
		registrar.Register(StringTable.GetString(1666484942), ValueKind.String, (CssStyle d) => ToResult(d.Pitch), delegate(CssStyle d, ResultValue value)
		{
			d.Pitch = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646262), ValueKind.String, (CssStyle d) => ToResult(d.PitchRange), delegate(CssStyle d, ResultValue value)
		{
			d.PitchRange = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646149), ValueKind.String, (CssStyle d) => ToResult(d.PlayDuring), delegate(CssStyle d, ResultValue value)
		{
			d.PlayDuring = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666495292), ValueKind.String, (CssStyle d) => ToResult(d.Position), delegate(CssStyle d, ResultValue value)
		{
			d.Position = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646164), ValueKind.String, (CssStyle d) => ToResult(d.Quotes), delegate(CssStyle d, ResultValue value)
		{
			d.Quotes = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666535013), ValueKind.String, (CssStyle d) => ToResult(d.Richness), delegate(CssStyle d, ResultValue value)
		{
			d.Richness = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666487682), ValueKind.String, (CssStyle d) => ToResult(d.Right), delegate(CssStyle d, ResultValue value)
		{
			d.Right = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666489433), ValueKind.String, (CssStyle d) => ToResult(d.Size), delegate(CssStyle d, ResultValue value)
		{
			d.Size = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Speak, SpeakHeader, SpeakNumeral, SpeakPunctuation, SpeechRate and Stress are
		// independent strings. A failed conversion in any one setter leaves that property alone
		// and does not affect the others.
		registrar.Register(StringTable.GetString(1666535393), ValueKind.String, (CssStyle d) => ToResult(d.Speak), delegate(CssStyle d, ResultValue value)
		{
			d.Speak = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646183), ValueKind.String, (CssStyle d) => ToResult(d.SpeakHeader), delegate(CssStyle d, ResultValue value)
		{
			d.SpeakHeader = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646197), ValueKind.String, (CssStyle d) => ToResult(d.SpeakNumeral), delegate(CssStyle d, ResultValue value)
		{
			d.SpeakNumeral = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646082), ValueKind.String, (CssStyle d) => ToResult(d.SpeakPunctuation), delegate(CssStyle d, ResultValue value)
		{
			d.SpeakPunctuation = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646107), ValueKind.String, (CssStyle d) => ToResult(d.SpeechRate), delegate(CssStyle d, ResultValue value)
		{
			d.SpeechRate = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666535263), ValueKind.String, (CssStyle d) => ToResult(d.Stress), delegate(CssStyle d, ResultValue value)
		{
			d.Stress = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646122), ValueKind.String, (CssStyle d) => ToResult(d.TableLayout), delegate(CssStyle d, ResultValue value)
		{
			d.TableLayout = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// TextAlign, TextDecoration, TextIndent, TextShadow and TextTransform each hold raw text.
		// A multi-part shadow value is kept as one string and not split into parts.
		registrar.Register(StringTable.GetString(1666646136), ValueKind.String, (CssStyle d) => ToResult(d.TextAlign), delegate(CssStyle d, ResultValue value)
		{
			d.TextAlign = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646024), ValueKind.String, (CssStyle d) => ToResult(d.TextDecoration), delegate(CssStyle d, ResultValue value)
		{
			d.TextDecoration = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646051), ValueKind.String, (CssStyle d) => ToResult(d.TextIndent), delegate(CssStyle d, ResultValue value)
		{
			d.TextIndent = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646066), ValueKind.String, (CssStyle d) => ToResult(d.TextShadow), delegate(CssStyle d, ResultValue value)
		{
			d.TextShadow = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646465), ValueKind.String, (CssStyle d) => ToResult(d.TextTransform), delegate(CssStyle d, ResultValue value)
		{
			d.TextTransform = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// Top is registered here, apart from Bottom, Left and Right, but it pairs only with d.Top
		// in both delegates.
		registrar.Register(StringTable.GetString(1666505070), ValueKind.String, (CssStyle d) => ToResult(d.Top), delegate(CssStyle d, ResultValue value)
		{
			d.Top = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646493), ValueKind.String, (CssStyle d) => ToResult(d.UnicodeBidi), delegate(CssStyle d, ResultValue value)
		{
			d.UnicodeBidi = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646507), ValueKind.String, (CssStyle d) => ToResult(d.VerticalAlign), delegate(CssStyle d, ResultValue value)
		{
			d.VerticalAlign = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666494621), ValueKind.String, (CssStyle d) => ToResult(d.Visibility), delegate(CssStyle d, ResultValue value)
		{
			d.Visibility = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// VoiceFamily keeps a comma-separated list as the one string it was given. The map does
		// not split or trim it.
		registrar.Register(StringTable.GetString(1666646407), ValueKind.String, (CssStyle d) => ToResult(d.VoiceFamily), delegate(CssStyle d, ResultValue value)
		{
			d.VoiceFamily = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666534463), ValueKind.String, (CssStyle d) => ToResult(d.Volume), delegate(CssStyle d, ResultValue value)
		{
			d.Volume = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646421), ValueKind.String, (CssStyle d) => ToResult(d.WhiteSpace), delegate(CssStyle d, ResultValue value)
		{
			d.WhiteSpace = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666485339), ValueKind.String, (CssStyle d) => ToResult(d.Widows), delegate(CssStyle d, ResultValue value)
		{
			d.Widows = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666494636), ValueKind.String, (CssStyle d) => ToResult(d.Width), delegate(CssStyle d, ResultValue value)
		{
			d.Width = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		registrar.Register(StringTable.GetString(1666646436), ValueKind.String, (CssStyle d) => ToResult(d.WordSpacing), delegate(CssStyle d, ResultValue value)
		{
			d.WordSpacing = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
		// ZIndex is the last entry, and no entry in this method is conditional, so every instance
		// of this map defines the same set. A stacking number such as the int 3 is stored as "3"
		// and is not compared with any other entry.
		registrar.Register(StringTable.GetString(1666646450), ValueKind.String, (CssStyle d) => ToResult(d.ZIndex), delegate(CssStyle d, ResultValue value)
		{
			d.ZIndex = (string)Convert.ChangeType(value.GetValue(), typeof(string));
		});
	}
}
