/// <summary>
/// Measure provider that stores a link, data block and name, always reports itself not ready, and
/// answers both measurement calls with NotApplicable.
/// </summary>
internal sealed class PlaceholderHandler : IMeasureProvider
{
  private PathLink link;
  private DataBlock data;
  private readonly string name;

  public PlaceholderHandler(PathLink link, DataBlock data, string name)
  {
    this.link = link;
    this.data = data;
    this.name = name;
  }

  public bool IsReady => false;

  public CheckResult Measure(Glyph glyph, double size)
  {
    return CheckResult.NotApplicable;
  }

  public CheckResult MeasureEdge(Glyph glyph, double size)
  {
    return CheckResult.NotApplicable;
  }
}
