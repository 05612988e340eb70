internal sealed partial class ModeHolder : IBlockSource
{
	private ModeHolder.Mode mode;
	internal ModeHolder(ModeHolder.Mode initialMode)
	{
		mode = initialMode;
	}
	public ModeHolder.Mode GetMode()
	{
		return this.mode;
	}
	public void SetMode(ModeHolder.Mode value)
	{
		mode = value;
	}
	/// <summary>
	/// The mode is read at call time, so each new array reflects the latest SetMode.
	/// </summary>
	public AttributeItem[] GetSlots()
	{
		return new AttributeItem[]
		{
			new AttributeItem(StringTable.Get(391543338), AttributeItem.FromEnum<ModeHolder.Mode>(this.mode))
		};
	}
	/// <summary>
	/// Reports no child blocks; each call returns a fresh empty array.
	/// </summary>
	public ChildItem[] GetBlocks()
	{
		return new ChildItem[0];
	}
}
