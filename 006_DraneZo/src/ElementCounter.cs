/// <summary>
/// Returns the palette item at index count minus one from the render context, with its host set to
/// this element's host. When the count is zero it returns a new empty OutlineFormat instead.
/// </summary>
internal sealed class ElementCounter : HostedBase
{
  private int count;

  public IRenderSource GetLastChild(RenderContext6 context)
  {
    if (this.GetCount() == 0)
      return new OutlineFormat();
    DataSource palette = context.GetPalette();
    int lastIndex = this.GetCount() - 1;
    OutlineFormat outline = palette.GetItem(lastIndex);
    outline.SetHost(this.GetHost());
    return outline;
  }

  public int GetCount() => this.count;

  public void SetCount(int value) => this.count = value;
}
