/*
 * Wraps one non-null ExpressionNode and bases equality and hashing on that node alone, so two
 * holders are equal when their nodes are. The node is passed in directly, built from a
 * ConfigDefaults, or derived from a FlagOperand. For a FlagOperand, the operand is encoded to
 * bytes, the bytes are put through BinaryHelper.kyx with a table string, and the result is wrapped
 * as a BigIntegerValue.
 */
using System;
using System.Diagnostics;

internal sealed class OptionsHolder : IEquatable<OptionsHolder>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ExpressionNode innerValue;

	public OptionsHolder(ExpressionNode ole)
	{
		innerValue = ole ?? throw new ArgumentNullException("ole");
	}

	public OptionsHolder(ConfigDefaults fib)
	{
		innerValue = new ExpressionNode(fib);
	}

	public OptionsHolder(FlagOperand vba)
	{
		try
		{
			byte[] bytes = EcPointEncoder.lbg(vba).rsm().atmq();
			byte[] bytes2 = BinaryHelper.kyx(StringTable.xjd(-301380311), bytes);
			innerValue = new ExpressionNode(new BigIntegerValue(bytes2));
		}
		catch (Exception innerException)
		{
			// A failure at any step of the encoding is rethrown as ReaderException, with the
			// original exception kept as the inner exception.
			throw new ReaderException(StringTable.xjd(-301833365), innerException);
		}
	}

	public ExpressionNode GetInnerValue()
	{
		return innerValue;
	}

	public bool Equals(OptionsHolder other)
	{
		if (this == other)
		{
			return true;
		}
		return innerValue.Equals(other?.innerValue);
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as OptionsHolder);
	}

	public override int GetHashCode()
	{
		return innerValue.GetHashCode();
	}
}
