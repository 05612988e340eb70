/// <summary>
/// Node of kind 32 with a settable priority. GetPriority returns 256 whenever isSLayer is set,
/// ignoring the stored value, and otherwise returns the stored priority, which is 0 unless
/// SetPriority ran.
/// </summary>
internal class PriorityNode : BaseNode
{
	internal PriorityNode Parent;
	private int priority;
	internal bool isSLayer = false;

	protected PriorityNode(NodeKind13 kind) : base(kind)
	{
	}

	internal PriorityNode(bool isSLayer = false) : this((NodeKind13)32)
	{
		this.isSLayer = isSLayer;
	}

	internal int GetPriority()
	{
		int retVal = 0;
		retVal = isSLayer ? 256 : priority;
		return retVal;
	}

	internal void SetPriority(int blendMode)
	{
		priority = blendMode;
	}

	internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
	{
	}
}
