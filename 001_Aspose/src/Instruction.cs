/// <summary>
/// Pairs an OpCode with an int index; the one-argument constructor sets the index to 0.
/// </summary>
internal struct Instruction
{
	internal OpCode Node;
	internal int Index;
	internal Instruction(OpCode node) : this(node, 0)
	{
	}
	internal Instruction(OpCode node, int index)
	{
		this.Node = node;
		this.Index = index;
	}
}
