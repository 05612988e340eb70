/// <summary>
/// A StatusDescriptor that also carries a fixed Breakpoint and two optional references, a
/// TreeWalker host and a ColumnSpan style. HasContent is true when either reference is set, and
/// each one has its own test.
/// </summary>
internal sealed class LayoutItem3 : StatusDescriptor
{
  private TreeWalker host;
  private ColumnSpan style;
  private Breakpoint geometry;

  public LayoutItem3(int status, Breakpoint handle, NodeBase6 parent, bool top)
    : base(status, parent, top)
  {
    geometry = handle;
  }

  public void SetStyle(ColumnSpan afo) => style = afo;

  public ColumnSpan GetStyle() => style;

  public Breakpoint GetGeometry() => geometry;

  public void SetHost(TreeWalker afo) => host = afo;

  public TreeWalker GetHost() => host;

  public bool HasContent() => host != null || style != null;

  public bool HasHost() => host != null;

  public bool HasStyle() => style != null;
}
