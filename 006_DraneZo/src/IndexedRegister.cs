/*
 * The index comes from the text between its first two characters and its last. When the index is
 * zero or more, Accept marks the graphics context as compressed, while the initial -1 does
 * nothing.
 */
using System;


internal sealed class IndexedRegister : FlaggedTextBase
{
  private int index = -1;

  public override string GetKey() => StringDecoder2.GetString(1581197389);

  public int Index() => this.index;

  public void SetIndex(int value) => this.index = value;

  public override int Parse(string text)
  {
    try
    {
      this.index = int.Parse(text.Substring(2, text.Length - 1 - 2));
    }
    catch (FormatException)
    {
      // A three-character text gives an empty substring, which int.Parse rejects, so the index
      // becomes 0.
      this.index = 0;
    }
    return 0;
  }

  public override void Accept(IGraphicsContext3 context)
  {
    if (this.index <= -1)
      return;
    context.SetCompressed(true);
  }

  public override string ToString()
  {
    string label = NumberFormatterBase.DefaultLabel;
    string template = StringDecoder2.GetString(1581197383);
    string placeholder = StringDecoder2.GetString(1580711850);
    return label + template.Replace(placeholder, this.index.ToString());
  }
}
