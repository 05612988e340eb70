/// <summary>
/// Returns a fixed StringTable3 string as this object's name.
/// </summary>
internal sealed class ResourceNameProvider:NamedObjectBase
{
	protected override string GetName()
	{
		return StringTable3.GetString(561426845);
	}
}
