/// <summary>
/// A leaf TextContext that reads its label from a Properties entry when constructed and passes it
/// to the given ReportElement when one is supplied. EmitBegin stores the layout node as source and
/// registers this part as a child of that node's style, and Unsubscribe removes it again. Release
/// copies the node's measured and arranged flags and then clears source, so Unsubscribe after
/// Release does nothing. Arrange turns a SelectedChild of -1000 into 0 and always returns 1.
/// </summary>
internal sealed class DocumentPart2 : TextContext
{
  private LayoutNode6 source;
  private bool measured;
  private bool arranged;
  private string label = string.Empty;

  public DocumentPart2(ReportElement element, StringTable10 strings, string name)
    : base(element, strings, name)
  {
    this.label = this.Properties[StringDecoder2.GetString(1580666718)] as string;
    if (element == null)
      return;
    element.SetLabel(this.label);
  }

  public string Label() => this.label;

  public override string ElementName()
  {
    return StringDecoder2.GetString(1580693716);
  }

  public LayoutNode6 Source() => this.source;

  public override bool IsLeaf() => true;

  public void ReleaseBase() => base.ResetState();

  public override void EmitEnd() => this.LoadBindings(this);

  public override void AttachPainter(LayoutNode6 obj) => this.Painter = obj;

  public override void EmitBegin(LayoutNode6 obj)
  {
    this.source = obj;
    if (obj.GetStyle() == null)
      return;
    obj.GetStyle().AddChild(this);
  }

  public int Arrange(LayoutNode6 node)
  {
    if (this.SelectedChild == -1000)
      this.SelectedChild = 0;
    return 1;
  }

  public void Release()
  {
    this.measured = this.source.GetIsMeasured();
    this.arranged = this.source.GetIsArranged();
    this.source = (LayoutNode6) null;
  }

  public void Unsubscribe()
  {
    if (this.source == null || this.source.GetStyle() == null)
      return;
    this.source.GetStyle().RemoveChild(this);
  }
}
