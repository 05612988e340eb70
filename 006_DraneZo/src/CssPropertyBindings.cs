/*
 * Exposes the properties of a CssStyle to script under their hyphenated CSS names, so script code
 * can read and write style values by key. RegisterMembers fills an
 * AttributeRegistry<CssStyle>.Builder with one entry per key. Each entry pairs a getter, which
 * passes the matching string property through ToScriptValue, with a setter, which turns the
 * incoming value into a string before assigning it. The class keeps no state of its own and hands
 * the BindingContext straight to its base constructor. Every entry is registered as
 * MemberKind.Property, and every stored value is a string, whatever its CSS meaning.
 */
using System;

/// <summary>
/// Sealed and without fields, so all of its behaviour is the fixed BindingName and the table built
/// in RegisterMembers. Exposing another CSS property takes one more Register line there, plus a
/// matching string property on CssStyle.
/// </summary>
sealed class CssPropertyBindings : ElementBinding<CssStyle>
{
	/// <summary>
	/// Does nothing beyond handing ui to the ElementBinding&lt;CssStyle&gt; constructor. This class
	/// neither stores nor checks the context, so a null ui reaches the base unchanged.
	/// </summary>
	public CssPropertyBindings(BindingContext ui)
		: base(ui)
	{
	}

	/// <summary>
	/// Returns the same fixed name for every instance, whatever element or property is being
	/// accessed. Changing it changes only what this override returns, not the keys registered
	/// below.
	/// </summary>
	public override string BindingName
	{
		get { return "UI"; }
	}

	/// <summary>
	/// Each call registers one entry: the exact lowercase, hyphenated key that script uses, the
	/// kind, a reader and a writer. The 122 entries run from azimuth to z-index, one per line, and
	/// no key repeats. A key maps to a CssStyle member by dropping its hyphens and capitalising
	/// each word, so background-color goes to BackgroundColor and z-index to ZIndex. That mapping
	/// is written out by hand on each line rather than derived from the key, so a misspelt key
	/// still compiles and simply exposes the wrong name.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<CssStyle>.Builder p)
	{
		// Every line below follows this pattern. The getter hands the current string, null
		// included, to ToScriptValue. The setter calls Convert.ChangeType(v.Value,
		// typeof(string)), which passes a string through and keeps null as null. It turns an
		// IConvertible value such as a number or a boolean into text using the current culture.
		// Anything else throws InvalidCastException before the assignment runs, which leaves
		// Azimuth as it was. The outer cast only retypes the object result.
		p.Register("azimuth", MemberKind.Property, c => ToScriptValue(c.Azimuth), (c, v) => c.Azimuth = (string)Convert.ChangeType(v.Value, typeof(string)));
		// background is a CssStyle property separate from background-color, background-image and
		// the other background keys that follow. This setter assigns only Background, and each of
		// those longhand setters assigns only its own property.
		p.Register("background", MemberKind.Property, c => ToScriptValue(c.Background), (c, v) => c.Background = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("background-attachment", MemberKind.Property, c => ToScriptValue(c.BackgroundAttachment), (c, v) => c.BackgroundAttachment = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("background-color", MemberKind.Property, c => ToScriptValue(c.BackgroundColor), (c, v) => c.BackgroundColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("background-image", MemberKind.Property, c => ToScriptValue(c.BackgroundImage), (c, v) => c.BackgroundImage = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("background-position", MemberKind.Property, c => ToScriptValue(c.BackgroundPosition), (c, v) => c.BackgroundPosition = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("background-repeat", MemberKind.Property, c => ToScriptValue(c.BackgroundRepeat), (c, v) => c.BackgroundRepeat = (string)Convert.ChangeType(v.Value, typeof(string)));
		// The border group lists the shorthand first, then border-collapse, border-color,
		// border-spacing and border-style. After those come sixteen per-side keys in top, right,
		// bottom, left order, covering the side shorthand, colour, style and width in turn, with
		// border-width last. Setting border-top writes BorderTop only and never touches
		// BorderTopColor, BorderTopStyle or BorderTopWidth.
		p.Register("border", MemberKind.Property, c => ToScriptValue(c.Border), (c, v) => c.Border = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-collapse", MemberKind.Property, c => ToScriptValue(c.BorderCollapse), (c, v) => c.BorderCollapse = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-color", MemberKind.Property, c => ToScriptValue(c.BorderColor), (c, v) => c.BorderColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-spacing", MemberKind.Property, c => ToScriptValue(c.BorderSpacing), (c, v) => c.BorderSpacing = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-style", MemberKind.Property, c => ToScriptValue(c.BorderStyle), (c, v) => c.BorderStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-top", MemberKind.Property, c => ToScriptValue(c.BorderTop), (c, v) => c.BorderTop = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-right", MemberKind.Property, c => ToScriptValue(c.BorderRight), (c, v) => c.BorderRight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-bottom", MemberKind.Property, c => ToScriptValue(c.BorderBottom), (c, v) => c.BorderBottom = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-left", MemberKind.Property, c => ToScriptValue(c.BorderLeft), (c, v) => c.BorderLeft = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-top-color", MemberKind.Property, c => ToScriptValue(c.BorderTopColor), (c, v) => c.BorderTopColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-right-color", MemberKind.Property, c => ToScriptValue(c.BorderRightColor), (c, v) => c.BorderRightColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-bottom-color", MemberKind.Property, c => ToScriptValue(c.BorderBottomColor), (c, v) => c.BorderBottomColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-left-color", MemberKind.Property, c => ToScriptValue(c.BorderLeftColor), (c, v) => c.BorderLeftColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-top-style", MemberKind.Property, c => ToScriptValue(c.BorderTopStyle), (c, v) => c.BorderTopStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-right-style", MemberKind.Property, c => ToScriptValue(c.BorderRightStyle), (c, v) => c.BorderRightStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-bottom-style", MemberKind.Property, c => ToScriptValue(c.BorderBottomStyle), (c, v) => c.BorderBottomStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-left-style", MemberKind.Property, c => ToScriptValue(c.BorderLeftStyle), (c, v) => c.BorderLeftStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-top-width", MemberKind.Property, c => ToScriptValue(c.BorderTopWidth), (c, v) => c.BorderTopWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-right-width", MemberKind.Property, c => ToScriptValue(c.BorderRightWidth), (c, v) => c.BorderRightWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-bottom-width", MemberKind.Property, c => ToScriptValue(c.BorderBottomWidth), (c, v) => c.BorderBottomWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-left-width", MemberKind.Property, c => ToScriptValue(c.BorderLeftWidth), (c, v) => c.BorderLeftWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("border-width", MemberKind.Property, c => ToScriptValue(c.BorderWidth), (c, v) => c.BorderWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		// Offsets such as bottom, and left, right and top further down, take whatever text script
		// supplies. Assigning the number 12 stores "12" with no unit, because the setter only
		// converts the value to text and adds nothing.
		p.Register("bottom", MemberKind.Property, c => ToScriptValue(c.Bottom), (c, v) => c.Bottom = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("caption-side", MemberKind.Property, c => ToScriptValue(c.CaptionSide), (c, v) => c.CaptionSide = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("clear", MemberKind.Property, c => ToScriptValue(c.Clear), (c, v) => c.Clear = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("clip", MemberKind.Property, c => ToScriptValue(c.Clip), (c, v) => c.Clip = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("color", MemberKind.Property, c => ToScriptValue(c.Color), (c, v) => c.Color = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("content", MemberKind.Property, c => ToScriptValue(c.Content), (c, v) => c.Content = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("counter-increment", MemberKind.Property, c => ToScriptValue(c.CounterIncrement), (c, v) => c.CounterIncrement = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("counter-reset", MemberKind.Property, c => ToScriptValue(c.CounterReset), (c, v) => c.CounterReset = (string)Convert.ChangeType(v.Value, typeof(string)));
		// cue, cue-after and cue-before are bound the same way as the visual keys, as are the
		// pause, pitch, speak and voice-family keys later on. Nothing here filters by medium, so
		// they read and write CssStyle like any other entry.
		p.Register("cue", MemberKind.Property, c => ToScriptValue(c.Cue), (c, v) => c.Cue = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("cue-after", MemberKind.Property, c => ToScriptValue(c.CueAfter), (c, v) => c.CueAfter = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("cue-before", MemberKind.Property, c => ToScriptValue(c.CueBefore), (c, v) => c.CueBefore = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("cursor", MemberKind.Property, c => ToScriptValue(c.Cursor), (c, v) => c.Cursor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("direction", MemberKind.Property, c => ToScriptValue(c.Direction), (c, v) => c.Direction = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("display", MemberKind.Property, c => ToScriptValue(c.Display), (c, v) => c.Display = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("elevation", MemberKind.Property, c => ToScriptValue(c.Elevation), (c, v) => c.Elevation = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("empty-cells", MemberKind.Property, c => ToScriptValue(c.EmptyCells), (c, v) => c.EmptyCells = (string)Convert.ChangeType(v.Value, typeof(string)));
		// The key float maps to a member named Float. The capitalised identifier does not collide
		// with the C# keyword float, so it needs no @ prefix.
		p.Register("float", MemberKind.Property, c => ToScriptValue(c.Float), (c, v) => c.Float = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font", MemberKind.Property, c => ToScriptValue(c.Font), (c, v) => c.Font = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font-family", MemberKind.Property, c => ToScriptValue(c.FontFamily), (c, v) => c.FontFamily = (string)Convert.ChangeType(v.Value, typeof(string)));
		// Under a culture whose decimal separator is a comma, assigning the number 1.5 to
		// font-size stores "1,5", because Convert.ChangeType(object, Type) formats through the
		// current culture. Passing a string such as "1.5em" skips that formatting and stores the
		// text exactly as given.
		p.Register("font-size", MemberKind.Property, c => ToScriptValue(c.FontSize), (c, v) => c.FontSize = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font-size-adjust", MemberKind.Property, c => ToScriptValue(c.FontSizeAdjust), (c, v) => c.FontSizeAdjust = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font-stretch", MemberKind.Property, c => ToScriptValue(c.FontStretch), (c, v) => c.FontStretch = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font-style", MemberKind.Property, c => ToScriptValue(c.FontStyle), (c, v) => c.FontStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font-variant", MemberKind.Property, c => ToScriptValue(c.FontVariant), (c, v) => c.FontVariant = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("font-weight", MemberKind.Property, c => ToScriptValue(c.FontWeight), (c, v) => c.FontWeight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("height", MemberKind.Property, c => ToScriptValue(c.Height), (c, v) => c.Height = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("left", MemberKind.Property, c => ToScriptValue(c.Left), (c, v) => c.Left = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("letter-spacing", MemberKind.Property, c => ToScriptValue(c.LetterSpacing), (c, v) => c.LetterSpacing = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("line-height", MemberKind.Property, c => ToScriptValue(c.LineHeight), (c, v) => c.LineHeight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("list-style", MemberKind.Property, c => ToScriptValue(c.ListStyle), (c, v) => c.ListStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("list-style-image", MemberKind.Property, c => ToScriptValue(c.ListStyleImage), (c, v) => c.ListStyleImage = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("list-style-position", MemberKind.Property, c => ToScriptValue(c.ListStylePosition), (c, v) => c.ListStylePosition = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("list-style-type", MemberKind.Property, c => ToScriptValue(c.ListStyleType), (c, v) => c.ListStyleType = (string)Convert.ChangeType(v.Value, typeof(string)));
		// margin and its four side keys, like padding further down, are five independent string
		// properties. No setter here copies a value between the shorthand and its sides or keeps
		// them in step.
		p.Register("margin", MemberKind.Property, c => ToScriptValue(c.Margin), (c, v) => c.Margin = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("margin-top", MemberKind.Property, c => ToScriptValue(c.MarginTop), (c, v) => c.MarginTop = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("margin-right", MemberKind.Property, c => ToScriptValue(c.MarginRight), (c, v) => c.MarginRight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("margin-bottom", MemberKind.Property, c => ToScriptValue(c.MarginBottom), (c, v) => c.MarginBottom = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("margin-left", MemberKind.Property, c => ToScriptValue(c.MarginLeft), (c, v) => c.MarginLeft = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("marker-offset", MemberKind.Property, c => ToScriptValue(c.MarkerOffset), (c, v) => c.MarkerOffset = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("marks", MemberKind.Property, c => ToScriptValue(c.Marks), (c, v) => c.Marks = (string)Convert.ChangeType(v.Value, typeof(string)));
		// max-height, max-width, min-height and min-width are stored independently. Nothing here
		// compares a minimum with its maximum, so min-width can be set larger than max-width
		// without complaint.
		p.Register("max-height", MemberKind.Property, c => ToScriptValue(c.MaxHeight), (c, v) => c.MaxHeight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("max-width", MemberKind.Property, c => ToScriptValue(c.MaxWidth), (c, v) => c.MaxWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("min-height", MemberKind.Property, c => ToScriptValue(c.MinHeight), (c, v) => c.MinHeight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("min-width", MemberKind.Property, c => ToScriptValue(c.MinWidth), (c, v) => c.MinWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		// orphans is numeric in CSS but is stored as a string like every other key. Assigning 2
		// stores "2", and reading it back hands "2" to ToScriptValue rather than the number 2.
		// widows behaves the same way.
		p.Register("orphans", MemberKind.Property, c => ToScriptValue(c.Orphans), (c, v) => c.Orphans = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("outline", MemberKind.Property, c => ToScriptValue(c.Outline), (c, v) => c.Outline = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("outline-color", MemberKind.Property, c => ToScriptValue(c.OutlineColor), (c, v) => c.OutlineColor = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("outline-style", MemberKind.Property, c => ToScriptValue(c.OutlineStyle), (c, v) => c.OutlineStyle = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("outline-width", MemberKind.Property, c => ToScriptValue(c.OutlineWidth), (c, v) => c.OutlineWidth = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("overflow", MemberKind.Property, c => ToScriptValue(c.Overflow), (c, v) => c.Overflow = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("padding", MemberKind.Property, c => ToScriptValue(c.Padding), (c, v) => c.Padding = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("padding-top", MemberKind.Property, c => ToScriptValue(c.PaddingTop), (c, v) => c.PaddingTop = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("padding-right", MemberKind.Property, c => ToScriptValue(c.PaddingRight), (c, v) => c.PaddingRight = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("padding-bottom", MemberKind.Property, c => ToScriptValue(c.PaddingBottom), (c, v) => c.PaddingBottom = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("padding-left", MemberKind.Property, c => ToScriptValue(c.PaddingLeft), (c, v) => c.PaddingLeft = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("page", MemberKind.Property, c => ToScriptValue(c.Page), (c, v) => c.Page = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("page-break-after", MemberKind.Property, c => ToScriptValue(c.PageBreakAfter), (c, v) => c.PageBreakAfter = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("page-break-before", MemberKind.Property, c => ToScriptValue(c.PageBreakBefore), (c, v) => c.PageBreakBefore = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("page-break-inside", MemberKind.Property, c => ToScriptValue(c.PageBreakInside), (c, v) => c.PageBreakInside = (string)Convert.ChangeType(v.Value, typeof(string)));
		// pause, pause-after and pause-before form a shorthand plus two longhands, as cue does
		// above. Each is a distinct CssStyle property with its own setter.
		p.Register("pause", MemberKind.Property, c => ToScriptValue(c.Pause), (c, v) => c.Pause = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("pause-after", MemberKind.Property, c => ToScriptValue(c.PauseAfter), (c, v) => c.PauseAfter = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("pause-before", MemberKind.Property, c => ToScriptValue(c.PauseBefore), (c, v) => c.PauseBefore = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("pitch", MemberKind.Property, c => ToScriptValue(c.Pitch), (c, v) => c.Pitch = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("pitch-range", MemberKind.Property, c => ToScriptValue(c.PitchRange), (c, v) => c.PitchRange = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("play-during", MemberKind.Property, c => ToScriptValue(c.PlayDuring), (c, v) => c.PlayDuring = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("position", MemberKind.Property, c => ToScriptValue(c.Position), (c, v) => c.Position = (string)Convert.ChangeType(v.Value, typeof(string)));
		// A quotes value, such as a series of quoted strings, is stored exactly as given when it
		// arrives as a string. This setter does not parse it or check the pairs.
		p.Register("quotes", MemberKind.Property, c => ToScriptValue(c.Quotes), (c, v) => c.Quotes = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("richness", MemberKind.Property, c => ToScriptValue(c.Richness), (c, v) => c.Richness = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("right", MemberKind.Property, c => ToScriptValue(c.Right), (c, v) => c.Right = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("size", MemberKind.Property, c => ToScriptValue(c.Size), (c, v) => c.Size = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("speak", MemberKind.Property, c => ToScriptValue(c.Speak), (c, v) => c.Speak = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("speak-header", MemberKind.Property, c => ToScriptValue(c.SpeakHeader), (c, v) => c.SpeakHeader = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("speak-numeral", MemberKind.Property, c => ToScriptValue(c.SpeakNumeral), (c, v) => c.SpeakNumeral = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("speak-punctuation", MemberKind.Property, c => ToScriptValue(c.SpeakPunctuation), (c, v) => c.SpeakPunctuation = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("speech-rate", MemberKind.Property, c => ToScriptValue(c.SpeechRate), (c, v) => c.SpeechRate = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("stress", MemberKind.Property, c => ToScriptValue(c.Stress), (c, v) => c.Stress = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("table-layout", MemberKind.Property, c => ToScriptValue(c.TableLayout), (c, v) => c.TableLayout = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("text-align", MemberKind.Property, c => ToScriptValue(c.TextAlign), (c, v) => c.TextAlign = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("text-decoration", MemberKind.Property, c => ToScriptValue(c.TextDecoration), (c, v) => c.TextDecoration = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("text-indent", MemberKind.Property, c => ToScriptValue(c.TextIndent), (c, v) => c.TextIndent = (string)Convert.ChangeType(v.Value, typeof(string)));
		// Values that contain commas or spaces, as text-shadow and font-family often do, pass
		// through unchanged when given as strings. Nothing here splits, trims or validates them.
		p.Register("text-shadow", MemberKind.Property, c => ToScriptValue(c.TextShadow), (c, v) => c.TextShadow = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("text-transform", MemberKind.Property, c => ToScriptValue(c.TextTransform), (c, v) => c.TextTransform = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("top", MemberKind.Property, c => ToScriptValue(c.Top), (c, v) => c.Top = (string)Convert.ChangeType(v.Value, typeof(string)));
		// unicode-bidi becomes UnicodeBidi by the same hyphen-to-capital rule, with each word
		// capitalised and the hyphen removed.
		p.Register("unicode-bidi", MemberKind.Property, c => ToScriptValue(c.UnicodeBidi), (c, v) => c.UnicodeBidi = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("vertical-align", MemberKind.Property, c => ToScriptValue(c.VerticalAlign), (c, v) => c.VerticalAlign = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("visibility", MemberKind.Property, c => ToScriptValue(c.Visibility), (c, v) => c.Visibility = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("voice-family", MemberKind.Property, c => ToScriptValue(c.VoiceFamily), (c, v) => c.VoiceFamily = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("volume", MemberKind.Property, c => ToScriptValue(c.Volume), (c, v) => c.Volume = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("white-space", MemberKind.Property, c => ToScriptValue(c.WhiteSpace), (c, v) => c.WhiteSpace = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("widows", MemberKind.Property, c => ToScriptValue(c.Widows), (c, v) => c.Widows = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("width", MemberKind.Property, c => ToScriptValue(c.Width), (c, v) => c.Width = (string)Convert.ChangeType(v.Value, typeof(string)));
		p.Register("word-spacing", MemberKind.Property, c => ToScriptValue(c.WordSpacing), (c, v) => c.WordSpacing = (string)Convert.ChangeType(v.Value, typeof(string)));
		// Trace: if v.Value holds the integer 10, Convert.ChangeType turns it into "10" and ZIndex
		// stores that string. A later read then passes "10" to ToScriptValue. A value of -1
		// becomes "-1" in the same way, and no range or integer check runs before the assignment.
		p.Register("z-index", MemberKind.Property, c => ToScriptValue(c.ZIndex), (c, v) => c.ZIndex = (string)Convert.ChangeType(v.Value, typeof(string)));
	}
}
