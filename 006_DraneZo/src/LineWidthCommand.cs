/*
 * A page command that holds one IntegerOperand line width. It writes the width back out through
 * drdn, applies it to the page state on Execute, and builds a SetLineWidth operator for a given
 * index.
 */
using System.Collections.Generic;

internal sealed partial class LineWidthCommand : noa
{
	private IntegerOperand lineWidth;
	public LineWidthCommand(double width)
		: this()
	{
		SetLineWidthValue(thf.fegh(width));
	}

	public IntegerOperand GetLineWidth()
	{
		return lineWidth;
	}

	private void SetLineWidthValue(IntegerOperand value)
	{
		lineWidth = value;
	}

	public override void SetArguments(List<IDomNode> arguments)
	{
		// Only a single operand is accepted. Any other count leaves the width unset and clears
		// drdh.
		if (arguments.Count == 1)
		{
			SetLineWidthValue((IntegerOperand)arguments[0]);
		}
		else
		{
			drdh = false;
		}
	}

	protected override void Render(IByteWriter writer)
	{
		drdn(writer, GetLineWidth());
	}

	protected override void Execute(PageRenderInfo info)
	{
		// The value from info.akur().hbyc() replaces the command's own width only when akur() is
		// present, hbya() is true and FloatUtil.fvdb accepts the width against 0.0.
		if (info.akur() != null && info.akur().hbya() && FloatUtil.fvdb(GetLineWidth().GetDoubleValue(), 0.0))
		{
			info.akuc().__nfa82b89eccd1ca4dc9d8e613().__n0678433fee44c856157efb56(info.akur().hbyc());
		}
		else
		{
			info.akuc().__nfa82b89eccd1ca4dc9d8e613().__n0678433fee44c856157efb56(GetLineWidth().ToFloat());
		}
	}

	public override DraneZo.Operator CreateOperator(int index)
	{
		return new DraneZo.Operators.SetLineWidth(index, this);
	}
}
