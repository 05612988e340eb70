/*
 * Base for token handlers that read operands from the owning context's operand stack. It can read
 * a single number truncated to int, a delta-encoded int array, or a double array in push order.
 * Subclasses implement HandleToken, and Source and Target give them the stack and the log.
 */
using System.Collections.Generic;

internal abstract class ArgumentReader
{
	protected CharStringContext owner;

	public ArgumentReader(CharStringContext context)
	{
		this.owner = context;
	}

	public abstract void HandleToken(string token, IndexCursor cursor);

	protected OperandStack Source()
	{
		return this.owner.GetOperandStack();
	}

	protected DiagnosticLog Target()
	{
		return this.owner.GetLog();
	}

	protected int ReadNumber()
	{
		int num;
		if (this.Source().PeekKind() == OperandKind.Integer)
		{
			num = this.Source().PopInt();
		}
		else
		{
			num = (int)this.Source().PopNumber();
		}
		return num;
	}

	private bool HasOperands()
	{
		return this.Source().Depth() > 0;
	}

	protected int[] ReadIntArray()
	{
		int[] result;
		if (!this.HasOperands())
		{
			result = null;
		}
		else
		{
			List<int> list = new List<int>();
			int num = this.Source().Depth();
			// Builds a running sum from PeekDouble(Depth-1) down to PeekDouble(0), so values 10,
			// 5, 3 give 10, 15, 18, and then clears the stack. An empty stack returns null and is
			// left untouched.
			int num2 = (int)this.Source().PeekDouble(num - 1);
			list.Add(num2);
			for (int i = num - 2; i > -1; i--)
			{
				int num3 = (int)this.Source().PeekDouble(i);
				num2 += num3;
				list.Add(num2);
			}
			this.Source().Reset();
			result = list.ToArray();
		}
		return result;
	}

	protected double[] ReadDoubleArray()
	{
		double[] array = new double[(int)this.Source().Depth()];
		// Popping into the last slot first keeps the deepest operand at index 0; an empty stack
		// gives an empty array.
		for (int i = array.Length - 1; i >= 0; i--)
		{
			array[i] = this.Source().PopNumber();
		}
		return array;
	}
}
