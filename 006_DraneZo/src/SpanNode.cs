/*
 * Pops two numbers and pushes whether the lower one is at most the top one: with 3 pushed before
 * 5, the result is true.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal sealed class SpanNode : ValueValidator2
{
  public override void Accept(OperandStack stack)
  {
    double value = (double)stack.Pop();
    double value2 = (double)stack.Pop();
    stack.Push((VariantValue)(value2 <= value));
  }
}
