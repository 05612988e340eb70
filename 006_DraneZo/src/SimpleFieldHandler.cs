/// <summary>
/// Pushes a SimpleField scope when an element is entered and pops it on restore; both return false,
/// so each push must be paired with a restore.
/// </summary>
internal sealed class SimpleFieldHandler : RuleBase2
{
  public override bool CanEnter(Element6 element, ScopeContext2 context)
  {
    context.PushScope(AccessLevel.SimpleField);
    return false;
  }
  public override bool CanRestore(Element6 element, ScopeContext2 context)
  {
    context.PopScope();
    return false;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override bool IsEmpty()
  {
    return true;
  }
}
