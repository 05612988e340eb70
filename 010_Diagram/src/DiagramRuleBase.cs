/// <summary>
/// A base rule whose kind defaults to the zero value and whose Validate does nothing.
/// </summary>
internal class DiagramRuleBase {

  public DiagramRuleBase() {
  }

  public virtual ItemKind GetRuleKind() {
    return default(ItemKind);
  }

  [ConditionalWrite(true)]
  public virtual void Validate(Aspose.Diagram.Diagram e) {
  }
}
