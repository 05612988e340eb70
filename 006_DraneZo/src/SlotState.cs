/// <summary>
/// Stores a source kind and five short dimensions behind plain accessors, and exposes the inherited
/// context field as the anchor. The override returns true only when the inherited dataLength equals
/// depth times scale minus one. For example, depth 4 and scale 8 require a dataLength of 31.
/// </summary>
internal sealed class SlotState : BlockBase
{
	private NodeKind9 source;

	private short width;

	private short height;

	private short depth;

	private short scale;

	private short offset;

	public override bool __nf1e38ebab299b2fdbd82ad73()
	{
		return dataLength == depth * scale - 1;
	}

	public Phase GetAnchor()
	{
		return context;
	}

	public void SetAnchor(Phase value)
	{
		context = value;
	}

	public NodeKind9 GetSource()
	{
		return source;
	}

	public void SetSource(NodeKind9 value)
	{
		source = value;
	}

	public short GetWidth()
	{
		return width;
	}

	public void SetWidth(short value)
	{
		width = value;
	}

	public short GetHeight()
	{
		return height;
	}

	public void SetHeight(short value)
	{
		height = value;
	}

	public short GetDepth()
	{
		return depth;
	}

	public void SetDepth(short value)
	{
		depth = value;
	}

	public short GetScale()
	{
		return scale;
	}

	public void SetScale(short value)
	{
		scale = value;
	}

	public short GetOffset()
	{
		return offset;
	}

	public void SetOffset(short value)
	{
		offset = value;
	}
}
