/// <summary>
/// Writes the paths of leaves of an adaptive Huffman tree.
/// </summary>
internal sealed class PathEncoder
{
	#region Fields

	private BitWriter writer;
	private HuffmanTree tree;

	#endregion Fields

	/// <summary>
	/// Initializes a new instance of the <see cref="PathEncoder"/> class.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <param name="count">The number of leaves.</param>
	public PathEncoder(BitWriter writer, int count)
	{
		this.writer = writer;
		this.tree = new HuffmanTree(count);
	}

	/// <summary>
	/// Gets the depth of the specified leaf.
	/// </summary>
	/// <param name="index">The index of the leaf.</param>
	/// <returns>The depth, shifted left by 16 bits.</returns>
	public int GetDepth(int index)
	{
		// Walks from the leaf up to node 1, the root; a leaf whose parent is the root has depth 1,
		// returned as 65536.
		int i = this.tree.Leaves[index];
		int result = 0;
		do
		{
			result++;
			i = this.tree.Nodes[i].Parent;
		} while (i != 1);

		return result << 16;
	}
	/// <summary>
	/// Writes the path from the root to the specified leaf and increments its weight.
	/// </summary>
	/// <param name="index">The index of the leaf.</param>
	public void EmitPath(int index)
	{
		int j = this.tree.Leaves[index];
		int leaf = j;

		// Paths deeper than 50 levels do not fit this buffer.
		const int length = 50;
		bool[] array = new bool[length];
		int num = 0;
		do
		{
			int parent = this.tree.Nodes[j].Parent;
			// A true bit means the node is its parent's right child.
			array[num++] = (this.tree.Nodes[parent].Right == j);
			j = parent;
		} while (j != 1);

		// Bits were collected leaf upward, so they are written in reverse, root first.
		do
		{
			this.writer.WriteBit(array[--num]);
		}
		while (num > 0);
		// The weight changes only after the path is written, so the emitted path reflects the tree
		// before the update.
		this.tree.IncrementWeight(leaf);
	}
}
