/// <summary>
/// Decodes symbols by walking tree nodes from root index 1, reading one bit per step (a set bit
/// goes right), until it reaches a non-negative symbol, then updates that node's weight.
/// </summary>
internal sealed class HuffmanDecoder
{
	private BitReader2 reader;

	private HuffmanTree tree;

	public HuffmanDecoder(BitReader2 reader, int size)
	{
		tree = new HuffmanTree(size);
		this.reader = reader;
	}

	public short DecodeSymbol()
	{
		short node = 1;
		short symbol;
		do
		{
			node = (reader.ReadBit() ? tree.nodes[node].Right : tree.nodes[node].Left);
			symbol = tree.nodes[node].Symbol;
		}
		while (symbol < 0);
		tree.UpdateWeight(node);
		return symbol;
	}
}
