/// <summary>
/// Parse keeps the text between its first two characters and its last, so "ab12c" gives 12, while a
/// three-character text gives 0. Accept sets the blend layer only for values of zero or more, so
/// the initial -10 does nothing. ToString fills a decoded template with the value.
/// </summary>
internal sealed class ConstantOffsetOperand : NumberFormatterBase
{
  private int offset = -10;

  public override string GetKey() => StringDecoder2.GetString(1581198101);

  public int Offset() => this.offset;

  public void SetOffset(int value) => this.offset = value;

  public override int Parse(string text)
  {
    if (text.Length == 3)
    {
      this.offset = 0;
    }
    else
    {
      string s = text.Substring(2, text.Length - 1 - 2);
      this.offset = int.Parse(s);
    }
    return 0;
  }

  public override void Accept(IGraphicsContext3 context)
  {
    if (this.offset <= -1)
      return;
    context.GetBlend().SetLayer(this.offset);
  }

  public override string ToString()
  {
    string label = NumberFormatterBase.DefaultLabel;
    string template = StringDecoder2.GetString(1581198127);
    string placeholder = StringDecoder2.GetString(1580711850);
    return label + template.Replace(placeholder, this.offset.ToString());
  }
}
