/*
 * A decoder leaf with no children that appends each consumed input byte as an ASCII character and
 * publishes the collected string as text when NotifyHost runs.
 */
using System.Text;

internal sealed class TextAccumulator : GuardedDecoder
{
  private string text;
  private StringBuilder builder;

  public TextAccumulator(ParseOptions options, GuardedDecoder parent)
    : base(options, parent)
  {
    this.Suffixes = new byte[][]
    {
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182594))
    };

    this.Prefixes = new byte[][]
    {
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905194657)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932))
    };

    this.SetChildren(new SearchNode[0]);
  }

  public string GetText()
  {
    return text;
  }

  public void SetText(string value)
  {
    text = value;
  }

  public override void Reset()
  {
    // Text stays null from Reset until NotifyHost, so it is null while matching is still under
    // way.
    text = null;
    builder = new StringBuilder();
    base.Reset();
  }

  protected override void Advance(int code)
  {
    // Encoding.ASCII turns bytes above 127 into '?', so such input is not kept as it was.
    builder.Append(Encoding.ASCII.GetString(new[] { Input[code] }));
    base.Advance(code);
  }

  public override void OnAttach(object child)
  {
    base.OnAttach(child);
  }

  protected override void NotifyHost()
  {
    text = builder.ToString();
    base.NotifyHost();
  }
}
