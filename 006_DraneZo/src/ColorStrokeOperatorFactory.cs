/// <summary>
/// Handles an operand by pulling a math kernel out of the render info's nested objects, passing it
/// with bnej's result to ggqo, then handing the resulting style list, kernel and info to ggqp;
/// CreateOperator builds a SetAdvancedColorStroke tied to this factory.
/// </summary>
internal sealed class ColorStrokeOperatorFactory : ygw
{
  protected override void ProcessOperand(PageRenderInfo info)
  {
    IMathKernel kernel = info.bneg().__n87ee761d923e9f242dadbb63().__nb6d39f0a785aa12d41406e5e();
    IStyleList cs = this.ggqo(info.bnej(), kernel);
    this.ggqp(cs, kernel, info);
  }

  public override DraneZo.Operator CreateOperator(int index)
  {
    return (DraneZo.Operator) new DraneZo.Operators.SetAdvancedColorStroke(index, this);
  }
}
