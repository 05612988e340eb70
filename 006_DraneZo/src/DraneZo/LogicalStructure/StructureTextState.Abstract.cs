using DraneZo.Text;
using System;
namespace DraneZo.LogicalStructure
{/// <summary>
/// Represents text properties. Use it to operate with specific element
/// </summary>
public class StructureTextState
{
/// <summary>
/// Every field starts as null, meaning "not set". MergeFrom and ToTextState depend on this to tell
/// an unset value from an explicit one.
/// </summary>
internal StructureTextState()
{
Font = null;
FontSize = null;
FontStyle = null;
ForegroundColor = null;
BackgroundColor = null;
Underline = null;
StrikeOut = null;
Superscript = null;
Subscript = null;
HorizontalScaling = null;
LineSpacing = null;
CharacterSpacing = null;
WordSpacing = null;
MarginInfo = null;
// Alignment and the option flags have internal accessors rather than public properties, but they
// are still reset here and merged like the rest.
SetHorizontalAlignment(null);
SetVerticalAlignment(null);
SetOptionFlagOne(null);
SetOptionFlagTwo(null);
SetOptionFlagThree(null);
SetOptionFlagFour(null);
}
/// <summary>
/// Gets or sets font.
/// </summary>
public DraneZo.Text.Font Font { get; set; }
/// <summary>
/// Gets or sets font size in points.
/// </summary>
public float? FontSize { get; set; }
/// <summary>
/// Gets or sets font style.
/// </summary>
public FontStyles? FontStyle { get; set; }
/// <summary>
/// Gets or sets the color used for text output.
/// </summary>
public Color ForegroundColor { get; set; }
/// <summary>
/// Gets or sets a background color of area occupied by text
/// </summary>
public Color BackgroundColor { get; set; }
/// <summary>
/// Gets or sets value indicating whether to print underline
/// </summary>
public bool? Underline { get; set; }
/// <summary>
/// Gets or sets a value indicating whether to print text overstrike
/// </summary>
public bool? StrikeOut { get; set; }
/// <summary>
/// Gets or sets a value indicating whether to print superscript
/// </summary>
public bool? Superscript { get; set; }
/// <summary>
/// Gets or sets a value indicating whether to print subscript
/// </summary>
public bool? Subscript { get; set; }
public float? HorizontalScaling { get; set; }
public float? LineSpacing { get; set; }
public float? CharacterSpacing { get; set; }
public float? WordSpacing { get; set; }
/// <summary>
/// Gets or sets margin info.
/// </summary>
[Obsolete("Use IAdjustPosition.AdjustPosition(PositionSettings positionSettings) method to set position settings")]
public MarginInfo MarginInfo { get; set; }
 
private HorizontalAlignment? horizontalAlignment;
internal HorizontalAlignment? GetHorizontalAlignment() { return horizontalAlignment; }
internal void SetHorizontalAlignment(HorizontalAlignment? value) { horizontalAlignment = value; }
private VerticalAlignment? verticalAlignment;
internal VerticalAlignment? GetVerticalAlignment() { return verticalAlignment; }
internal void SetVerticalAlignment(VerticalAlignment? value) { verticalAlignment = value; }

private bool? optionFlagOne;
internal bool? GetOptionFlagOne() { return optionFlagOne; }
internal void SetOptionFlagOne(bool? value) { optionFlagOne = value; }
private bool? optionFlagTwo;
internal bool? GetOptionFlagTwo() { return optionFlagTwo; }
internal void SetOptionFlagTwo(bool? value) { optionFlagTwo = value; }
private bool? optionFlagThree;
internal bool? GetOptionFlagThree() { return optionFlagThree; }
internal void SetOptionFlagThree(bool? value) { optionFlagThree = value; }
private bool? optionFlagFour;
internal bool? GetOptionFlagFour() { return optionFlagFour; }
internal void SetOptionFlagFour(bool? value) { optionFlagFour = value; }

/// <summary>
/// Fills every field that is still null from the state returned for StructureTypeStandard.P. Fields
/// that were already set are kept.
/// </summary>
internal void InitializeDefaults()
{
var pdftextState = new Text.TextState();
MergeFrom(xtr.fxwo(StructureTypeStandard.P));
}
/// <summary>
/// Copies a value from other only where this instance's field is null, so set values always win.
/// Merging several sources in turn gives precedence to the first one that set a field. other must
/// not be null, or the first access throws NullReferenceException.
/// </summary>
internal void MergeFrom(StructureTextState other)
{
if (Font == null)
Font = other.Font;
if (FontSize == null)
FontSize = other.FontSize;
if (FontStyle == null)
FontStyle = other.FontStyle;
if (ForegroundColor == null)
ForegroundColor = other.ForegroundColor;
if (BackgroundColor == null)
BackgroundColor = other.BackgroundColor;
if (Underline == null)
Underline = other.Underline;
if (StrikeOut == null)
StrikeOut = other.StrikeOut;
if (Superscript == null)
Superscript = other.Superscript;
if (Subscript == null)
Subscript = other.Subscript;
if (HorizontalScaling == null)
HorizontalScaling = other.HorizontalScaling;
if (LineSpacing == null)
LineSpacing = other.LineSpacing;
if (CharacterSpacing == null)
CharacterSpacing = other.CharacterSpacing;
if (WordSpacing == null)
WordSpacing = other.WordSpacing;
if (MarginInfo == null)
MarginInfo = other.MarginInfo;
// Alignment and the option flags take part in the merge even though ToTextState never carries them
// over.
if (GetHorizontalAlignment() == null)
SetHorizontalAlignment(other.GetHorizontalAlignment());
if (GetVerticalAlignment() == null)
SetVerticalAlignment(other.GetVerticalAlignment());
if (GetOptionFlagOne() == null)
SetOptionFlagOne(other.GetOptionFlagOne());
if (GetOptionFlagTwo() == null)
SetOptionFlagTwo(other.GetOptionFlagTwo());
if (GetOptionFlagThree() == null)
SetOptionFlagThree(other.GetOptionFlagThree());
if (GetOptionFlagFour() == null)
SetOptionFlagFour(other.GetOptionFlagFour());
}
/// <summary>
/// Builds a new TextState and copies only the fields that are set, so unset ones keep TextState's
/// own defaults. MarginInfo, alignment and the option flags are not copied.
/// </summary>
internal TextState ToTextState()
{
var textState = new Text.TextState();

if (Font != null)
textState.Font = Font;
if (FontSize != null)
textState.FontSize = FontSize.Value;
if (FontStyle != null)
textState.FontStyle = FontStyle.Value;
if (ForegroundColor != null)
textState.ForegroundColor = ForegroundColor;
if (BackgroundColor != null)
textState.BackgroundColor = BackgroundColor;
if (Underline != null)
textState.Underline = Underline.Value;
if (StrikeOut != null)
textState.StrikeOut = StrikeOut.Value;
if (Superscript != null)
textState.Superscript = Superscript.Value;
if (Subscript != null)
textState.Subscript = Subscript.Value;
if (HorizontalScaling != null)
textState.HorizontalScaling = HorizontalScaling.Value;
if (LineSpacing != null)
textState.LineSpacing = LineSpacing.Value;
if (CharacterSpacing != null)
textState.CharacterSpacing = CharacterSpacing.Value;
if (WordSpacing != null)
textState.WordSpacing = WordSpacing.Value;

return textState;
}
}
}
