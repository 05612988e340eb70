/// <summary>
/// Decoder node with one AsciiTagReader child. Each time a child of that type is attached, its text
/// becomes a FontCommand of kind EntryKind.None, appended to the settings context. Reset replaces
/// settings with a new ContextHolder, so commands gathered before a Reset are no longer reachable
/// here, and SetSettings lets a caller supply its own holder.
/// </summary>
internal sealed class DictionaryEntryCollector : GuardedDecoder
{
  private ContextHolder settings;

  public DictionaryEntryCollector(ParseOptions options, GuardedDecoder parent)
    : base(options, parent)
  {
    this.Suffixes = new[]
    {
      System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182228))
    };

    this.Prefixes = new[]
   {
      System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182377)),
      System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182403)),
      System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182420))
    };

    this.SetChildren(new SearchNode[]
    {
      new AsciiTagReader(options, this)
    });
  }

  public ContextHolder GetSettings()
  {
    return this.settings;
  }

  public void SetSettings(ContextHolder value)
  {
    this.settings = value;
  }

  public override void Reset()
  {
    this.settings = new ContextHolder();
    base.Reset();
  }

  protected override void Advance(int code)
  {
    base.Advance(code);
  }

  public override void OnAttach(object child)
  {
    var reader = child as AsciiTagReader;

    if (reader != null)
    {
      var command = new FontCommand();
      command.gbt(reader.GetText());
      command.gbv(EntryKind.None);

      GetSettings().Context().Add(command);
    }

    base.OnAttach(child);
  }
}
