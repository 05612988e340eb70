/// <summary>
/// Text node subclass whose constructor passes fixed arguments to its base class.
/// </summary>
internal sealed class DefaultRecord : TextNodeBase
{
	public DefaultRecord() : base(0, StringTable.GetString2(-231434228), 16582)
	{
	}
}
