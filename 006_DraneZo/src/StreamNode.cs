/// <summary>
/// Linked-list node tagged with a kind and a short code that wraps a ComponentBase3; its ReadByte
/// and WriteByte get and set that component's flags rather than reading a stream. Nodes chain
/// through next, and a usage counter can be set or incremented. The two-argument constructor passes
/// null to the base and leaves code at zero.
/// </summary>
internal sealed class StreamNode : ContextHolder2
{
	private readonly OperandKind2 kind;

	private readonly short code;

	private ComponentBase3 stream;

	private StreamNode next;

	private int usageCount;

	internal StreamNode(OperandKind2 elementType, short pos, TrieNode startElement, ComponentBase3 value)
		: base(startElement)
	{
		kind = elementType;
		code = pos;
		stream = value;
	}

	internal StreamNode(OperandKind2 elementType, ComponentBase3 value)
		: base(null)
	{
		kind = elementType;
		stream = value;
	}

	internal OperandKind2 GetOwner()
	{
		return kind;
	}

	internal short GetCode()
	{
		return code;
	}

	internal byte ReadByte()
	{
		return stream.GetFlags();
	}

	internal void WriteByte(byte value)
	{
		stream.SetFlags(value);
	}

	internal StreamNode GetNext()
	{
		return next;
	}

	internal void SetNext(StreamNode next)
	{
		this.next = next;
	}

	internal ComponentBase3 GetStream()
	{
		return stream;
	}

	internal void SetStream(ComponentBase3 value)
	{
		stream = value;
	}

	internal int GetUsageCount()
	{
		return usageCount;
	}

	internal void SetUsageCount(int index)
	{
		usageCount = index;
	}

	internal void IncrementUsage()
	{
		usageCount++;
	}
}
