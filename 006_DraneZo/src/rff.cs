/*
 * Sequence evaluator whose Compute and Next each take the next item. When CanApply holds, Compute
 * maps it through gdir to its copy and Next to its owner; otherwise the raw item is returned.
 */
using DraneZo;

internal sealed class
#nullable disable
Evaluator5 : ItemSequence5<object>
{
  public object Compute() => this.Apply(new Evaluator5.StepDelegate(this.LookupCopy));

  private object Apply(Evaluator5.StepDelegate step)
  {
    return !this.CanApply() ? this.NextItem() : step(this.NextItem());
  }

  private bool CanApply()
  {
    int count = this.GetCount();
    // True after a reset, or once gdim reaches the count when the count is exactly 1.
    return this.wasReset || this.gdim >= count && count == 1;
  }

  public override object Next()
  {
    return this.Apply(new Evaluator5.StepDelegate(this.ResolveOwner));
  }

  private object LookupOwner(object item) => this.gdir.GetOwner(item);

  private object LookupCopy(object item) => this.gdir.GetCopy(item);

  private object ResolveOwner(object item) => this.LookupOwner(item);

  private delegate object StepDelegate(object value);
}
