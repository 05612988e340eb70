/*
 * Parse result that carries a FourSlotState parent and an RgbaColor and is marked initialized at
 * construction. Accept calls the visitor's Visit overload for this exact type.
 */
#nullable disable
internal sealed class VisitableNode4 : ParseResult
{
  private FourSlotState parent;
  private RgbaColor context;

  public VisitableNode4(FourSlotState parent, RgbaColor context)
  {
    this.parent = parent;
    this.context = context;
    this.SetInitialized(true);
  }

  public RgbaColor GetContext() => this.context;

  public void SetContext(RgbaColor value) => this.context = value;

  public void SetParent(FourSlotState value) => this.parent = value;

  public FourSlotState GetParent() => this.parent;

  public override void Accept(Context4 visitor) => visitor.Visit(this);
}
