/*
 * Operator command holding one line cap value: it reads the cap from a single operand, writes it
 * as an int, applies it to the graphics state and prints it.
 */
using DraneZo;
using DraneZo.Operators;
using System.Collections.Generic;
using System.Text;

internal sealed partial class SetLineCapCommand : OperatorBase
{
  private LineCap3 lineCap;

  public SetLineCapCommand(LineCap3 lineCap)
    : this()
  {
    this.SetLineCapValue(lineCap);
  }

  public LineCap3 GetLineCap() => this.lineCap;

  private void SetLineCapValue(LineCap3 value) => this.lineCap = value;

  public override void ReadTokens(IList<OperandValue> operands)
  {
    // Any operand count other than one clears gvhk and keeps the current cap.
    if (operands.Count == 1)
    {
      this.SetLineCapValue((LineCap3) operands[0].efuj());
    }
    else
    {
      this.gvhk = false;
      return;
    }
  }

  protected override void WriteLineCap(IBinaryStream stream)
  {
    this.gvhr(stream, (int) this.GetLineCap());
  }

  protected override void ApplyResources(GraphicsState4 state)
  {
    state.ebve().__nbacb9efea5ff1278733866ee().__nb006c0784fd7e5bf23eacefa(this.GetLineCap());
  }

  public override Operator CreateOperator(int index)
  {
    return (Operator) new SetLineCap(index, this);
  }

  public override void AppendTo(StringBuilder builder)
  {
    // The text form is the cap's integer token, a space, then the description.
    builder.Append(OperatorBase.gvic((int) this.GetLineCap())).Append(' ');
    builder.Append(this.GetDescription());
  }
}
