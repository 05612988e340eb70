/*
 * WriteBody passes a buffer taken from the graphics state through two chained calls.
 * CreateOperator wraps an index in a SetColorSpace operator. AppendTo writes a slash, a name, a
 * space and then a value.
 */
using DraneZo;
using DraneZo.Operators;
using System.Text;

sealed class ColorSpaceOperatorWriter : OperatorWriterBase
{
  protected override void WriteBody(GraphicsState4 a)
  {
    IBufferOperations buffer = this.ejbs(a);
    a.ebve().__nbacb9efea5ff1278733866ee().__n0a1d8f2117283ed6c22e7678(buffer);
  }

  public override Operator CreateOperator(int a) => (Operator) new SetColorSpace(a, this);

  public override void AppendTo(StringBuilder a)
  {
    a.Append('/').Append(this.ejbq()).Append(' ');
    a.Append(this.__n66c50a9713a01a8922d97bdf());
  }
}
