/*
 * Exposes the properties of a CssStyleDeclaration to the binding layer as named, text-valued
 * entries, one entry per style property. RegisterProperties fills the PropertyBuilder it is given.
 * Each builder.Add call pairs a name fetched from StringTable with two lambdas. The getter passes
 * the property's current value to the inherited ToBindingValue. The setter turns the incoming
 * BindingValue into text through AsString before assigning it. RegistryName supplies the
 * registry's own name from the same StringTable, and no state is kept here, since every lambda
 * works only on the CssStyleDeclaration instance passed to it.
 */
using System;

/// <summary>
/// Sealed and without fields, so the entry list below is fixed for this binding and nothing is
/// carried from one style object to the next.
/// </summary>
internal sealed class CssPropertyRegistry : BindingBase<CssStyleDeclaration> {
    /// <summary>
    /// The registry's name is looked up in StringTable by a fixed integer key rather than written
    /// as a literal; changing that key renames the whole registry, not any single entry.
    /// </summary>
    public override string RegistryName() {
        return StringTable.Get(-74797555);
    }

    /// <summary>
    /// Registers 122 entries, exactly one per Add line, and every one is declared with
    /// ValueKind.String, even for properties that usually hold numbers, so those values are handled
    /// as text here. Apart from the grouped side-specific properties, the entries follow the
    /// alphabetical order of property names from Azimuth to ZIndex, which is the quickest way to
    /// find or place one.
    /// </summary>
    protected override void RegisterProperties(BindingContext<CssStyleDeclaration>.PropertyBuilder builder) {
        // Shape shared by every entry: key, kind, getter lambda, setter lambda. When adding or
        // editing an entry, the property read in the getter and the one written in the setter must
        // be the same, or reads and writes under one name would reach different properties.
        builder.Add(StringTable.Get(-74967820), ValueKind.String, style => ToBindingValue(style.Azimuth), (style, value) => style.Azimuth = AsString(value));
        builder.Add(StringTable.Get(-74910093), ValueKind.String, style => ToBindingValue(style.Background), (style, value) => style.Background = AsString(value));
        // Background and its parts are separate entries, and each setter writes only the one
        // property it names; whether assigning Background also changes BackgroundColor or
        // BackgroundImage is decided inside CssStyleDeclaration, not by this registration.
        builder.Add(StringTable.Get(-74797514), ValueKind.String, style => ToBindingValue(style.BackgroundAttachment), (style, value) => style.BackgroundAttachment = AsString(value));
        builder.Add(StringTable.Get(-74797475), ValueKind.String, style => ToBindingValue(style.BackgroundColor), (style, value) => style.BackgroundColor = AsString(value));
        builder.Add(StringTable.Get(-74797497), ValueKind.String, style => ToBindingValue(style.BackgroundImage), (style, value) => style.BackgroundImage = AsString(value));
        builder.Add(StringTable.Get(-74797463), ValueKind.String, style => ToBindingValue(style.BackgroundPosition), (style, value) => style.BackgroundPosition = AsString(value));
        builder.Add(StringTable.Get(-74800746), ValueKind.String, style => ToBindingValue(style.BackgroundRepeat), (style, value) => style.BackgroundRepeat = AsString(value));
        // The border block lists the overall properties first (Border, BorderCollapse,
        // BorderColor, BorderSpacing, BorderStyle), then the four sides, then per-side colour,
        // style and width, each time in top, right, bottom, left order, with BorderWidth closing
        // the block.
        builder.Add(StringTable.Get(-74965413), ValueKind.String, style => ToBindingValue(style.Border), (style, value) => style.Border = AsString(value));
        builder.Add(StringTable.Get(-74800711), ValueKind.String, style => ToBindingValue(style.BorderCollapse), (style, value) => style.BorderCollapse = AsString(value));
        builder.Add(StringTable.Get(-74800734), ValueKind.String, style => ToBindingValue(style.BorderColor), (style, value) => style.BorderColor = AsString(value));
        builder.Add(StringTable.Get(-74800688), ValueKind.String, style => ToBindingValue(style.BorderSpacing), (style, value) => style.BorderSpacing = AsString(value));
        builder.Add(StringTable.Get(-74800700), ValueKind.String, style => ToBindingValue(style.BorderStyle), (style, value) => style.BorderStyle = AsString(value));
        // Per-side entries are independent: binding a value to BorderTop writes BorderTop alone
        // and leaves the other three sides as they are in this code.
        builder.Add(StringTable.Get(-74800662), ValueKind.String, style => ToBindingValue(style.BorderTop), (style, value) => style.BorderTop = AsString(value));
        builder.Add(StringTable.Get(-74800870), ValueKind.String, style => ToBindingValue(style.BorderRight), (style, value) => style.BorderRight = AsString(value));
        builder.Add(StringTable.Get(-74800888), ValueKind.String, style => ToBindingValue(style.BorderBottom), (style, value) => style.BorderBottom = AsString(value));
        builder.Add(StringTable.Get(-74800833), ValueKind.String, style => ToBindingValue(style.BorderLeft), (style, value) => style.BorderLeft = AsString(value));
        builder.Add(StringTable.Get(-74800852), ValueKind.String, style => ToBindingValue(style.BorderTopColor), (style, value) => style.BorderTopColor = AsString(value));
        builder.Add(StringTable.Get(-74800815), ValueKind.String, style => ToBindingValue(style.BorderRightColor), (style, value) => style.BorderRightColor = AsString(value));
        builder.Add(StringTable.Get(-74800776), ValueKind.String, style => ToBindingValue(style.BorderBottomColor), (style, value) => style.BorderBottomColor = AsString(value));
        builder.Add(StringTable.Get(-74800800), ValueKind.String, style => ToBindingValue(style.BorderLeftColor), (style, value) => style.BorderLeftColor = AsString(value));
        builder.Add(StringTable.Get(-74801014), ValueKind.String, style => ToBindingValue(style.BorderTopStyle), (style, value) => style.BorderTopStyle = AsString(value));
        builder.Add(StringTable.Get(-74800961), ValueKind.String, style => ToBindingValue(style.BorderRightStyle), (style, value) => style.BorderRightStyle = AsString(value));
        builder.Add(StringTable.Get(-74800986), ValueKind.String, style => ToBindingValue(style.BorderBottomStyle), (style, value) => style.BorderBottomStyle = AsString(value));
        builder.Add(StringTable.Get(-74800946), ValueKind.String, style => ToBindingValue(style.BorderLeftStyle), (style, value) => style.BorderLeftStyle = AsString(value));
        builder.Add(StringTable.Get(-74800912), ValueKind.String, style => ToBindingValue(style.BorderTopWidth), (style, value) => style.BorderTopWidth = AsString(value));
        builder.Add(StringTable.Get(-74800923), ValueKind.String, style => ToBindingValue(style.BorderRightWidth), (style, value) => style.BorderRightWidth = AsString(value));
        builder.Add(StringTable.Get(-74801140), ValueKind.String, style => ToBindingValue(style.BorderBottomWidth), (style, value) => style.BorderBottomWidth = AsString(value));
        builder.Add(StringTable.Get(-74801100), ValueKind.String, style => ToBindingValue(style.BorderLeftWidth), (style, value) => style.BorderLeftWidth = AsString(value));
        // BorderWidth sits after the per-side widths rather than in alphabetical position, so a
        // search for it should look at the end of the border block.
        builder.Add(StringTable.Get(-74801058), ValueKind.String, style => ToBindingValue(style.BorderWidth), (style, value) => style.BorderWidth = AsString(value));
        builder.Add(StringTable.Get(-74893588), ValueKind.String, style => ToBindingValue(style.Bottom), (style, value) => style.Bottom = AsString(value));
        builder.Add(StringTable.Get(-74801076), ValueKind.String, style => ToBindingValue(style.CaptionSide), (style, value) => style.CaptionSide = AsString(value));
        builder.Add(StringTable.Get(-74893327), ValueKind.String, style => ToBindingValue(style.Clear), (style, value) => style.Clear = AsString(value));
        builder.Add(StringTable.Get(-74903132), ValueKind.String, style => ToBindingValue(style.Clip), (style, value) => style.Clip = AsString(value));
        // A value that is already a string, such as a colour keyword, passes through AsString
        // unchanged, because Convert.ChangeType from string to string returns the same text.
        builder.Add(StringTable.Get(-74890291), ValueKind.String, style => ToBindingValue(style.Color), (style, value) => style.Color = AsString(value));
        builder.Add(StringTable.Get(-74899538), ValueKind.String, style => ToBindingValue(style.Content), (style, value) => style.Content = AsString(value));
        builder.Add(StringTable.Get(-74801038), ValueKind.String, style => ToBindingValue(style.CounterIncrement), (style, value) => style.CounterIncrement = AsString(value));
        builder.Add(StringTable.Get(-74801051), ValueKind.String, style => ToBindingValue(style.CounterReset), (style, value) => style.CounterReset = AsString(value));
        // Cue, CueAfter and CueBefore follow the same rule as the border sides: each is written
        // only through its own entry.
        builder.Add(StringTable.Get(-74913421), ValueKind.String, style => ToBindingValue(style.Cue), (style, value) => style.Cue = AsString(value));
        builder.Add(StringTable.Get(-74800248), ValueKind.String, style => ToBindingValue(style.CueAfter), (style, value) => style.CueAfter = AsString(value));
        builder.Add(StringTable.Get(-74800197), ValueKind.String, style => ToBindingValue(style.CueBefore), (style, value) => style.CueBefore = AsString(value));
        builder.Add(StringTable.Get(-74903085), ValueKind.String, style => ToBindingValue(style.Cursor), (style, value) => style.Cursor = AsString(value));
        builder.Add(StringTable.Get(-74903092), ValueKind.String, style => ToBindingValue(style.Direction), (style, value) => style.Direction = AsString(value));
        builder.Add(StringTable.Get(-74903044), ValueKind.String, style => ToBindingValue(style.Display), (style, value) => style.Display = AsString(value));
        builder.Add(StringTable.Get(-74920780), ValueKind.String, style => ToBindingValue(style.Elevation), (style, value) => style.Elevation = AsString(value));
        builder.Add(StringTable.Get(-74800213), ValueKind.String, style => ToBindingValue(style.EmptyCells), (style, value) => style.EmptyCells = AsString(value));
        builder.Add(StringTable.Get(-74800168), ValueKind.String, style => ToBindingValue(style.Float), (style, value) => style.Float = AsString(value));
        builder.Add(StringTable.Get(-74890701), ValueKind.String, style => ToBindingValue(style.Font), (style, value) => style.Font = AsString(value));
        builder.Add(StringTable.Get(-74800181), ValueKind.String, style => ToBindingValue(style.FontFamily), (style, value) => style.FontFamily = AsString(value));
        // If a caller binds a number here, for example the double 12.5, AsString formats it with
        // the current culture, giving "12.5" where the decimal separator is a point and "12,5"
        // where it is a comma, and that exact text is what FontSize receives.
        builder.Add(StringTable.Get(-74800136), ValueKind.String, style => ToBindingValue(style.FontSize), (style, value) => style.FontSize = AsString(value));
        builder.Add(StringTable.Get(-74800149), ValueKind.String, style => ToBindingValue(style.FontSizeAdjust), (style, value) => style.FontSizeAdjust = AsString(value));
        builder.Add(StringTable.Get(-74800356), ValueKind.String, style => ToBindingValue(style.FontStretch), (style, value) => style.FontStretch = AsString(value));
        builder.Add(StringTable.Get(-74800382), ValueKind.String, style => ToBindingValue(style.FontStyle), (style, value) => style.FontStyle = AsString(value));
        builder.Add(StringTable.Get(-74800334), ValueKind.String, style => ToBindingValue(style.FontVariant), (style, value) => style.FontVariant = AsString(value));
        builder.Add(StringTable.Get(-74800352), ValueKind.String, style => ToBindingValue(style.FontWeight), (style, value) => style.FontWeight = AsString(value));
        // Height and the other box sizes carry no unit handling in this registration; a bare int
        // 100 becomes the text "100" with no unit appended.
        builder.Add(StringTable.Get(-74903229), ValueKind.String, style => ToBindingValue(style.Height), (style, value) => style.Height = AsString(value));
        builder.Add(StringTable.Get(-74903172), ValueKind.String, style => ToBindingValue(style.Left), (style, value) => style.Left = AsString(value));
        builder.Add(StringTable.Get(-74800303), ValueKind.String, style => ToBindingValue(style.LetterSpacing), (style, value) => style.LetterSpacing = AsString(value));
        builder.Add(StringTable.Get(-74800315), ValueKind.String, style => ToBindingValue(style.LineHeight), (style, value) => style.LineHeight = AsString(value));
        builder.Add(StringTable.Get(-74800278), ValueKind.String, style => ToBindingValue(style.ListStyle), (style, value) => style.ListStyle = AsString(value));
        builder.Add(StringTable.Get(-74800486), ValueKind.String, style => ToBindingValue(style.ListStyleImage), (style, value) => style.ListStyleImage = AsString(value));
        builder.Add(StringTable.Get(-74800497), ValueKind.String, style => ToBindingValue(style.ListStylePosition), (style, value) => style.ListStylePosition = AsString(value));
        builder.Add(StringTable.Get(-74800457), ValueKind.String, style => ToBindingValue(style.ListStyleType), (style, value) => style.ListStyleType = AsString(value));
        // Margin and its four sides repeat the top, right, bottom, left order used for borders;
        // the Padding entries further down repeat it again.
        builder.Add(StringTable.Get(-74903382), ValueKind.String, style => ToBindingValue(style.Margin), (style, value) => style.Margin = AsString(value));
        builder.Add(StringTable.Get(-74800421), ValueKind.String, style => ToBindingValue(style.MarginTop), (style, value) => style.MarginTop = AsString(value));
        builder.Add(StringTable.Get(-74800437), ValueKind.String, style => ToBindingValue(style.MarginRight), (style, value) => style.MarginRight = AsString(value));
        builder.Add(StringTable.Get(-74800391), ValueKind.String, style => ToBindingValue(style.MarginBottom), (style, value) => style.MarginBottom = AsString(value));
        builder.Add(StringTable.Get(-74800404), ValueKind.String, style => ToBindingValue(style.MarginLeft), (style, value) => style.MarginLeft = AsString(value));
        builder.Add(StringTable.Get(-74800611), ValueKind.String, style => ToBindingValue(style.MarkerOffset), (style, value) => style.MarkerOffset = AsString(value));
        builder.Add(StringTable.Get(-74800640), ValueKind.String, style => ToBindingValue(style.Marks), (style, value) => style.Marks = AsString(value));
        // MaxHeight, MaxWidth, MinHeight and MinWidth are registered without any check that a
        // minimum stays below its maximum; each value is written independently.
        builder.Add(StringTable.Get(-74800580), ValueKind.String, style => ToBindingValue(style.MaxHeight), (style, value) => style.MaxHeight = AsString(value));
        builder.Add(StringTable.Get(-74800596), ValueKind.String, style => ToBindingValue(style.MaxWidth), (style, value) => style.MaxWidth = AsString(value));
        builder.Add(StringTable.Get(-74800545), ValueKind.String, style => ToBindingValue(style.MinHeight), (style, value) => style.MinHeight = AsString(value));
        builder.Add(StringTable.Get(-74800561), ValueKind.String, style => ToBindingValue(style.MinWidth), (style, value) => style.MinWidth = AsString(value));
        // Orphans and Widows hold counts but still use ValueKind.String; an int 2 bound here
        // arrives as the string "2".
        builder.Add(StringTable.Get(-74895530), ValueKind.String, style => ToBindingValue(style.Orphans), (style, value) => style.Orphans = AsString(value));
        builder.Add(StringTable.Get(-74898418), ValueKind.String, style => ToBindingValue(style.Outline), (style, value) => style.Outline = AsString(value));
        builder.Add(StringTable.Get(-74800514), ValueKind.String, style => ToBindingValue(style.OutlineColor), (style, value) => style.OutlineColor = AsString(value));
        builder.Add(StringTable.Get(-74800531), ValueKind.String, style => ToBindingValue(style.OutlineStyle), (style, value) => style.OutlineStyle = AsString(value));
        builder.Add(StringTable.Get(-74799728), ValueKind.String, style => ToBindingValue(style.OutlineWidth), (style, value) => style.OutlineWidth = AsString(value));
        builder.Add(StringTable.Get(-74903517), ValueKind.String, style => ToBindingValue(style.Overflow), (style, value) => style.Overflow = AsString(value));
        // Same side order as Margin; a setter writing the wrong side would only be noticed when
        // the matching getter reads back an unexpected value.
        builder.Add(StringTable.Get(-74903470), ValueKind.String, style => ToBindingValue(style.Padding), (style, value) => style.Padding = AsString(value));
        builder.Add(StringTable.Get(-74799737), ValueKind.String, style => ToBindingValue(style.PaddingTop), (style, value) => style.PaddingTop = AsString(value));
        builder.Add(StringTable.Get(-74799692), ValueKind.String, style => ToBindingValue(style.PaddingRight), (style, value) => style.PaddingRight = AsString(value));
        builder.Add(StringTable.Get(-74799653), ValueKind.String, style => ToBindingValue(style.PaddingBottom), (style, value) => style.PaddingBottom = AsString(value));
        builder.Add(StringTable.Get(-74799665), ValueKind.String, style => ToBindingValue(style.PaddingLeft), (style, value) => style.PaddingLeft = AsString(value));
        builder.Add(StringTable.Get(-74894113), ValueKind.String, style => ToBindingValue(style.Page), (style, value) => style.Page = AsString(value));
        // The three page-break entries sit in alphabetical order (After, Before, Inside) directly
        // after Page.
        builder.Add(StringTable.Get(-74799619), ValueKind.String, style => ToBindingValue(style.PageBreakAfter), (style, value) => style.PageBreakAfter = AsString(value));
        builder.Add(StringTable.Get(-74895619), ValueKind.String, style => ToBindingValue(style.PageBreakBefore), (style, value) => style.PageBreakBefore = AsString(value));
        builder.Add(StringTable.Get(-74799642), ValueKind.String, style => ToBindingValue(style.PageBreakInside), (style, value) => style.PageBreakInside = AsString(value));
        // Pause, PauseAfter and PauseBefore are stored as given; a numeric duration passed in
        // becomes culture-formatted text, with no unit added.
        builder.Add(StringTable.Get(-74912698), ValueKind.String, style => ToBindingValue(style.Pause), (style, value) => style.Pause = AsString(value));
        builder.Add(StringTable.Get(-74799864), ValueKind.String, style => ToBindingValue(style.PauseAfter), (style, value) => style.PauseAfter = AsString(value));
        builder.Add(StringTable.Get(-74799815), ValueKind.String, style => ToBindingValue(style.PauseBefore), (style, value) => style.PauseBefore = AsString(value));
        builder.Add(StringTable.Get(-74896931), ValueKind.String, style => ToBindingValue(style.Pitch), (style, value) => style.Pitch = AsString(value));
        builder.Add(StringTable.Get(-74799825), ValueKind.String, style => ToBindingValue(style.PitchRange), (style, value) => style.PitchRange = AsString(value));
        builder.Add(StringTable.Get(-74799780), ValueKind.String, style => ToBindingValue(style.PlayDuring), (style, value) => style.PlayDuring = AsString(value));
        builder.Add(StringTable.Get(-74902621), ValueKind.String, style => ToBindingValue(style.Position), (style, value) => style.Position = AsString(value));
        builder.Add(StringTable.Get(-74799795), ValueKind.String, style => ToBindingValue(style.Quotes), (style, value) => style.Quotes = AsString(value));
        builder.Add(StringTable.Get(-74912085), ValueKind.String, style => ToBindingValue(style.Richness), (style, value) => style.Richness = AsString(value));
        builder.Add(StringTable.Get(-74893799), ValueKind.String, style => ToBindingValue(style.Right), (style, value) => style.Right = AsString(value));
        builder.Add(StringTable.Get(-74891450), ValueKind.String, style => ToBindingValue(style.Size), (style, value) => style.Size = AsString(value));
        // The Speak family is registered one property per entry like the others; SpeakHeader,
        // SpeakNumeral and SpeakPunctuation are not derived from Speak here.
        builder.Add(StringTable.Get(-74912209), ValueKind.String, style => ToBindingValue(style.Speak), (style, value) => style.Speak = AsString(value));
        builder.Add(StringTable.Get(-74799746), ValueKind.String, style => ToBindingValue(style.SpeakHeader), (style, value) => style.SpeakHeader = AsString(value));
        builder.Add(StringTable.Get(-74799764), ValueKind.String, style => ToBindingValue(style.SpeakNumeral), (style, value) => style.SpeakNumeral = AsString(value));
        builder.Add(StringTable.Get(-74799981), ValueKind.String, style => ToBindingValue(style.SpeakPunctuation), (style, value) => style.SpeakPunctuation = AsString(value));
        builder.Add(StringTable.Get(-74799942), ValueKind.String, style => ToBindingValue(style.SpeechRate), (style, value) => style.SpeechRate = AsString(value));
        builder.Add(StringTable.Get(-74915395), ValueKind.String, style => ToBindingValue(style.Stress), (style, value) => style.Stress = AsString(value));
        builder.Add(StringTable.Get(-74799957), ValueKind.String, style => ToBindingValue(style.TableLayout), (style, value) => style.TableLayout = AsString(value));
        // A bool bound to a text property such as TextAlign would be stored as "True" or "False",
        // since that is how Convert.ChangeType formats a bool as a string.
        builder.Add(StringTable.Get(-74799911), ValueKind.String, style => ToBindingValue(style.TextAlign), (style, value) => style.TextAlign = AsString(value));
        builder.Add(StringTable.Get(-74799927), ValueKind.String, style => ToBindingValue(style.TextDecoration), (style, value) => style.TextDecoration = AsString(value));
        builder.Add(StringTable.Get(-74799886), ValueKind.String, style => ToBindingValue(style.TextIndent), (style, value) => style.TextIndent = AsString(value));
        builder.Add(StringTable.Get(-74799901), ValueKind.String, style => ToBindingValue(style.TextShadow), (style, value) => style.TextShadow = AsString(value));
        builder.Add(StringTable.Get(-74800112), ValueKind.String, style => ToBindingValue(style.TextTransform), (style, value) => style.TextTransform = AsString(value));
        // Top, like Bottom, Left and Right above, is placed alphabetically among all properties
        // rather than grouped with the other offsets.
        builder.Add(StringTable.Get(-74876291), ValueKind.String, style => ToBindingValue(style.Top), (style, value) => style.Top = AsString(value));
        builder.Add(StringTable.Get(-74800124), ValueKind.String, style => ToBindingValue(style.UnicodeBidi), (style, value) => style.UnicodeBidi = AsString(value));
        builder.Add(StringTable.Get(-74800086), ValueKind.String, style => ToBindingValue(style.VerticalAlign), (style, value) => style.VerticalAlign = AsString(value));
        builder.Add(StringTable.Get(-74902782), ValueKind.String, style => ToBindingValue(style.Visibility), (style, value) => style.Visibility = AsString(value));
        builder.Add(StringTable.Get(-74800034), ValueKind.String, style => ToBindingValue(style.VoiceFamily), (style, value) => style.VoiceFamily = AsString(value));
        builder.Add(StringTable.Get(-74915811), ValueKind.String, style => ToBindingValue(style.Volume), (style, value) => style.Volume = AsString(value));
        builder.Add(StringTable.Get(-74800052), ValueKind.String, style => ToBindingValue(style.WhiteSpace), (style, value) => style.WhiteSpace = AsString(value));
        builder.Add(StringTable.Get(-74895552), ValueKind.String, style => ToBindingValue(style.Widows), (style, value) => style.Widows = AsString(value));
        builder.Add(StringTable.Get(-74902733), ValueKind.String, style => ToBindingValue(style.Width), (style, value) => style.Width = AsString(value));
        builder.Add(StringTable.Get(-74800003), ValueKind.String, style => ToBindingValue(style.WordSpacing), (style, value) => style.WordSpacing = AsString(value));
        // Last entry. An int of -1 is stored as the text "-1"; no range or format check happens in
        // this class, so any validation belongs to CssStyleDeclaration.
        builder.Add(StringTable.Get(-74800029), ValueKind.String, style => ToBindingValue(style.ZIndex), (style, value) => style.ZIndex = AsString(value));
    }

    /// <summary>
    /// The single conversion used by every setter, so changing it changes how all 122 properties
    /// accept values. A null from GetValue comes back as null, because string is a reference type,
    /// and is assigned to the property as it is. Values that implement IConvertible, such as int,
    /// double or bool, are formatted with the current culture. An object that is neither a string
    /// nor IConvertible makes ChangeType throw InvalidCastException, so the setter's assignment
    /// never runs and the property keeps its previous value.
    /// </summary>
    private static string AsString(BindingValue value) {
        // Once ChangeType to typeof(string) succeeds, its result is a string or null, so the cast
        // cannot fail; it only turns the static type object into string.
        return (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }
}
