/// <summary>
/// A node with an ordered child block and a secondary writer child.
/// </summary>
/// <seealso cref="Node3" />
internal sealed class ContainerNode : Node3
{
	private Node3 block;

	private Node3 secondaryChild;

	private int count;

	/// <summary>
	/// Initializes an instance of the <see cref="ContainerNode"/> class.
	/// </summary>
	/// <param name="context">The <see cref="RenderContext4"/> instance.</param>
	internal ContainerNode(RenderContext4 context) : base(context, null, null)
	{
		block = new OrderedChildBlock(context, null, null);
		secondaryChild = new XmlElementWriter(context, this);
	}

	/// <summary>
	/// Writes this node and its child block to the specified writer.
	/// </summary>
	/// <param name="writer">The <see cref="StreamTableWriter"/> that receives the output.</param>
	public override void Render(StreamTableWriter writer)
	{
		this.EmitChildren(writer);
		
		block.Render(writer);

		writer.WriteNode(this);

		writer.WriteBeginEntry();

		writer.WriteRaw(StringDecoder2.GetString(1580290662));

		this.CollectChildNames().cmcg(writer);

		writer.WriteNameValue(StringDecoder2.GetString(1580249916), block.GetIdentifier());
		writer.WriteNameInteger(StringDecoder2.GetString(1580250062), count);
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245834));

		writer.WriteEndArray();
		
		writer.WriteEnd();
	}

	/// <summary>
	/// Retrieves the secondary child node.
	/// </summary>
	/// <returns>A <see cref="Node3"/>.</returns>
	internal Node3 GetSecondaryChild()
	{
		return this.secondaryChild;
	}
	
	/// <summary>
	/// Returns the current count and then increments it.
	/// </summary>
	/// <returns>The count before the increment, starting from 0.</returns>
	internal int NextCount()
	{
		int iRank = 0;

		int x = count++;
		iRank = x;

		return iRank;
	}
	
	/// <summary>
	/// Returns the current count and then increments it.
	/// </summary>
	/// <returns>The count before the increment.</returns>
	internal int GetCount()
	{
		return NextCount();
	}
	
	/// <summary>
	/// Adds a child to the block at the specified index.
	/// </summary>
	/// <param name="index">The index of the child.</param>
	/// <param name="child">The child node.</param>
	internal void SetChild(int index, Node3 child)
	{
		((OrderedChildBlock)block).AddIndexed(index, child);
	}
}
