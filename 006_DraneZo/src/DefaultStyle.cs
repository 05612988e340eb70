/// <summary>
/// A MemberAccessor whose constructor runs an empty Initialize and whose GetKey returns a fixed
/// string.
/// </summary>
internal sealed class DefaultStyle : MemberAccessor
{
	public DefaultStyle()
	{
		Initialize(this);
	}
	protected static void Initialize(DefaultStyle _this)
	{
	}
	public static string GetKey()
	{
		return "Xref table has bad object stream";
	}
}
