/*
 * Computes the natural logarithm of the operand on an evaluation stack, and reports an error
 * instead of pushing a result when the input is not positive.
 */
using System;
using System.Web;

[Serializable]
internal sealed class LogarithmicConverter : ComponentHost
{
	public LogarithmicConverter()
	{
		if (this.initialized)
		{
			return;
		}
		this.InitializeTypes();
		this.initialized = true;
	}

	public override string GetTypeName()
	{
		return "MathFuncsOpen::";
	}

	private void InitializeTypes()
	{
		this.coxn = new Type[]
		{
			typeof(ActionTypeBase)
		};
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		ActionTypeBase operand = stack.PeekAsStringValue();
		// Zero and negative operands go to ReportError. For example, 1 pushes 0 and an operand of
		// about 2.718 pushes about 1. The method returns true on both paths.
		if (operand.__n0dc4cb5e5173402f811c0611() <= 0.0)
		{
			DocumentItem.ReportError(stack, new DisplayNameProvider());
		}
		else
		{
			double value = Math.Log(operand.__n0dc4cb5e5173402f811c0611());
			stack.Push(value);
		}
		return true;
	}

	private bool initialized;
}
