/// <summary>
/// Wraps a single byte code as a node, with start and end indices that callers set separately.
/// GetKind casts the code to a kind, adding one when IsSigned reports true, so code 4 then maps to
/// kind 5. Write emits the raw code.
/// </summary>
internal class ByteToken : Node2
{
	private readonly byte code;

	private int startIndex;

	private int endIndex;

	internal ByteToken(byte value) : base(NodeKind4.Byte)
	{
		code = value;
	}

	internal byte GetCode()
	{
		return code;
	}

	internal ValueKind2 GetKind()
	{
		if (!IsSigned())
		{
			return (ValueKind2)code;
		}
		return (ValueKind2)(code + 1);
	}

	internal bool IsSigned()
	{
		return SafeIntMath.IsOdd(code);
	}

	internal int GetStartIndex()
	{
		return startIndex;
	}

	internal void SetStartIndex(int value)
	{
		startIndex = value;
	}

	internal int GetEndIndex()
	{
		return endIndex;
	}

	internal void SetEndIndex(int value)
	{
		endIndex = value;
	}

	internal override void Write(DocumentPrinter writer)
	{
		writer.WriteOrdinal(code);
	}
}
