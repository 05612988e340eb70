/// <summary>
/// EmitBegin ignores stat; it builds a ContextHolder10 for this element and discards it.
/// </summary>
internal abstract class VisitorBase : ReportElement
{
    public override void EmitBegin(LayoutNode6 stat)
    {
      new ContextHolder10(this);
    }
}
