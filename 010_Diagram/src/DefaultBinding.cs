/// <summary>
/// Passes fixed arguments to the TextNodeBase constructor and reports an opacity of 122.
/// </summary>
internal sealed class DefaultBinding : TextNodeBase
{
	public DefaultBinding() : base(3, StringTable.GetString2(-231423650), 16515)
	{
	}

	protected override byte GetOpacity()
	{
		return 122;
	}
}
