/// <summary>
/// A text node with a fixed name, type 16555 and opacity byte 122.
/// </summary>
internal sealed class ShapeRecord5 : TextNodeBase
{
	public ShapeRecord5()
		: base(0, StringTable.GetString2(-231422206), 16555)
	{
	}

	protected override byte GetOpacity()
	{
		return 122;
	}
}
