/*
 * Emits a reference result that wraps the element. As a side effect, it stores the target's
 * language on the evaluation context, which gets null when the element has no target.
 */
namespace DraneZo
{
  internal sealed class ElementFactory3
      : WrapperBase<BreakNode>
  {
    protected override GraphicsState6 Emit(EvaluationContext2 uowner)
    {
      EvaluationContext2 oOwner = uowner;

      string language = this.Element.GetTarget()?.GetLanguage();

      GraphicsState6 link = new GraphicsState6(ResultKind2.Reference, NullValue3.Instance, (PropertyBagBase)this.Element);
      oOwner.Language = language;

      return link;
    }
  }
}
