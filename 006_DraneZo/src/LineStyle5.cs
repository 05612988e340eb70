/*
 * Style holder for line drawing: seven on/off flags, four ColorKind colours and a CapStyle, each
 * with a getter and a setter, plus Render, which writes the style through a StreamTableWriter.
 * Render emits only values that differ from their defaults, so a newly built instance writes just
 * the node and its begin and end markers. SetCapStyle is the only setter that checks its input.
 */
using System;

#nullable enable
internal sealed class LineStyle5 : ItemBase
{
  private bool capEnabled;
  private bool shadow;
  private bool glow;
  private bool bold;
  private bool italic;
  private bool underline;
  private bool strike;
  /// <summary>
  /// Kind 1 is the starting value for all four colours and the value Render compares against when
  /// deciding whether to write a colour.
  /// </summary>
  private static readonly ColorKind DefaultColor = (ColorKind) 1;
  /// <summary>
  /// Kind 0 is both the starting cap style and the value Render treats as not worth writing.
  /// </summary>
  private static readonly CapStyle DefaultCapStyle = (CapStyle) 0;
  private ColorKind primaryColor = LineStyle5.DefaultColor;
  private ColorKind secondaryColor = LineStyle5.DefaultColor;
  private ColorKind tertiaryColor = LineStyle5.DefaultColor;
  private ColorKind outlineColor = LineStyle5.DefaultColor;
  private CapStyle capStyle = LineStyle5.DefaultCapStyle;

  internal LineStyle5(RenderContext4 context)
    : base(context)
  {
  }

  internal bool GetStrike() => this.strike;

  internal void SetStrike(bool value) => this.strike = value;

  internal bool GetUnderline() => this.underline;

  internal void SetUnderline(bool value) => this.underline = value;

  internal bool GetItalic() => this.italic;

  internal void SetItalic(bool value) => this.italic = value;

  internal bool GetBold() => this.bold;

  internal void SetBold(bool value) => this.bold = value;

  internal bool GetGlow() => this.glow;

  internal void SetGlow(bool value) => this.glow = value;

  internal bool GetShadow() => this.shadow;

  internal void SetShadow(bool value) => this.shadow = value;

  internal CapStyle GetCapStyle() => this.capStyle;

  internal void SetCapStyle(CapStyle value)
  {
    // Only cap values 0, 1, 2 and 4 are accepted. A value of 3, or any other value, throws
    // ArgumentOutOfRangeException and leaves the current style unchanged.
    switch ((int) value)
    {
      case 0:
      case 1:
      case 2:
      case 4:
        this.capStyle = value;
        break;
      default:
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580250886));
    }
  }

  internal bool GetCapEnabled() => this.capEnabled;

  internal void SetCapEnabled(bool value) => this.capEnabled = value;

  internal ColorKind GetOutlineColor() => this.outlineColor;

  internal void SetOutlineColor(ColorKind value) => this.outlineColor = value;

  internal ColorKind GetTertiaryColor() => this.tertiaryColor;

  internal void SetTertiaryColor(ColorKind value) => this.tertiaryColor = value;

  internal ColorKind GetSecondaryColor() => this.secondaryColor;

  internal void SetSecondaryColor(ColorKind value) => this.secondaryColor = value;

  internal ColorKind GetPrimaryColor() => this.primaryColor;

  internal void SetPrimaryColor(ColorKind value) => this.primaryColor = value;

  public override void Render(StreamTableWriter writer)
  {
    writer.WriteNode(this);
    writer.WriteBeginEntry();
    // Each colour is written as a name together with its label from EnumLabels, but only when it
    // is not kind 1. A colour set back to kind 1 is omitted just like one that was never set.
    if (this.primaryColor != LineStyle5.DefaultColor)
      writer.WriteNameValue(StringDecoder2.GetString(1580251076), EnumLabels.LookupUcy(this.primaryColor));
    if (this.secondaryColor != LineStyle5.DefaultColor)
      writer.WriteNameValue(StringDecoder2.GetString(1580251095), EnumLabels.LookupUcy(this.secondaryColor));
    if (this.tertiaryColor != LineStyle5.DefaultColor)
      writer.WriteNameValue(StringDecoder2.GetString(1580251110), EnumLabels.LookupUcy(this.tertiaryColor));
    if (this.outlineColor != LineStyle5.DefaultColor)
      writer.WriteNameValue(StringDecoder2.GetString(1580251126), EnumLabels.LookupUcy(this.outlineColor));
    // The cap style is written only when capEnabled is true and the style is not 0. For example, a
    // style of 2 with capEnabled set to false is omitted.
    if (this.capEnabled && this.capStyle != LineStyle5.DefaultCapStyle)
      writer.WriteNameValue(StringDecoder2.GetString(1580251014), EnumLabels.LookupJaz(this.capStyle));
    // Flags are written only when they are true, so a flag set to false and a flag never set look
    // the same in the output.
    if (this.shadow)
      writer.WriteNameValue(StringDecoder2.GetString(1580251045), this.shadow);
    if (this.glow)
      writer.WriteNameValue(StringDecoder2.GetString(1580251058), this.glow);
    if (this.bold)
      writer.WriteNameValue(StringDecoder2.GetString(1580250718), this.bold);
    if (this.italic)
      writer.WriteNameValue(StringDecoder2.GetString(1580250729), this.italic);
    if (this.underline)
      writer.WriteNameValue(StringDecoder2.GetString(1580250741), this.underline);
    if (this.strike)
      writer.WriteNameValue(StringDecoder2.GetString(1580250630), this.strike);
    writer.WriteEndArray();
    writer.WriteEnd();
  }
}
