/*
 * Base for evaluating a color from up to five stored function programs. Subclasses implement
 * Evaluate and can use ApplyFunctions to run one program on a single input, and Clamp to keep
 * results in bounds.
 */
using System.Drawing;

internal abstract class ShadingBase : ColorDescriptor
{
	protected ValueList3 firstFunction;

	protected ValueList3 secondFunction;

	protected ValueList3 thirdFunction;

	protected ValueList3 fourthFunction;

	protected ValueList3 fifthFunction;

	public abstract Color Evaluate(double[] values, ColorTransform transform, EvalStack stack);

	public ValueList3 GetFirstFunction()
	{
		return firstFunction;
	}

	public void SetFirstFunction(ValueList3 function)
	{
		firstFunction = function;
	}

	public ValueList3 GetSecondFunction()
	{
		return secondFunction;
	}

	public void SetSecondFunction(ValueList3 function)
	{
		secondFunction = function;
	}

	public ValueList3 GetThirdFunction()
	{
		return thirdFunction;
	}

	public void SetThirdFunction(ValueList3 function)
	{
		thirdFunction = function;
	}

	public ValueList3 GetFourthFunction()
	{
		return fourthFunction;
	}

	public void SetFourthFunction(ValueList3 function)
	{
		fourthFunction = function;
	}

	public ValueList3 GetFifthFunction()
	{
		return fifthFunction;
	}

	public void SetFifthFunction(ValueList3 function)
	{
		fifthFunction = function;
	}

	/// <summary>
	/// The program gets one more slot than the function: for example, three items give four slots,
	/// with EndMarker last. Each item is placed as CreateLayout(false) when it is an
	/// ILayoutBuilder2, and as Copy otherwise. The input is pushed as a DoubleValue, the program is
	/// run, and the top result is read as a double.
	/// </summary>
	protected double ApplyFunctions(double value, ValueList3 function, EvalStack stack)
	{
		ValueList3 program = new ValueList3(function.Size() + 1, stack.IsBusy());
		program.Disable();
		for (int index = 0; index < function.Size(); index++)
		{
			DocumentItem item = function.GetItem(index);
			DocumentItem copy = null;
			if (item is ILayoutBuilder2)
			{
				copy = ((ILayoutBuilder2)item).CreateLayout(false);
			}
			else
			{
				copy = item.Copy();
			}
			program.Set(index, copy);
		}
		program.Set(function.Size(), (DocumentItem)new EndMarker());
		stack.Push((DocumentItem)new DoubleValue(value));
		stack.ExecuteOperation(program);
		return stack.PeekAsDoubleValue().__n0dc4cb5e5173402f811c0611();
	}

	/// <summary>
	/// If min exceeds max, max wins: Clamp(5, 10, 0) becomes 10 and then 0.
	/// </summary>
	protected double Clamp(double value, double min, double max)
	{
		double result = value;
		if (result < min)
		{
			result = min;
		}
		if (result > max)
		{
			result = max;
		}
		return result;
	}
}
