/// <summary>
/// A style definition that starts with horizontal scale 1 and reports a fixed style name.
/// </summary>
internal sealed class DefaultFontStyle : StyleDefinition2
{
  public DefaultFontStyle(string name, ReportElement owner)
    : base(name, owner)
  {
    this.HorizontalScale = 1f;
  }

  protected override string GetStyleName() => StringDecoder2.GetString(1580692037);
}
