/*
 * Abstract saver component that owns one list of parse nodes; GetNodes hands out that same live
 * list.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal abstract class PropertyBagBase : SaverComponentBase
{
	protected PropertyBagBase(DocumentSaver saver) : base(saver)
	{
	}

	public ItemList<ParseNode> GetNodes()
	{
		return this.nodes;
	}

	private readonly ItemList<ParseNode> nodes = new ItemList<ParseNode>();
}
