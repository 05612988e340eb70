/*
 * Fills the current path with the even-odd rule; if a clip is pending, it first clips with the
 * same rule and marks the clip as applied.
 */
using DraneZo;
using DraneZo.Operators;

#nullable disable

internal sealed class EoFillOperator : OperatorBase
{
  protected override void ExecuteCore(PageRenderer2 A_0)
  {
    if (A_0.GetDrawState().HasPendingClip())
    {
      A_0.GetCanvas().ClipEvenOdd();
      A_0.GetResourceCache().ClipApplied = true;
    }
    A_0.GetCanvas().FillEvenOdd();
  }

  public override Operator GetOperator(int A_1) => (Operator) new EOFill(A_1, this);
}
