/// <summary>
/// Returns a display name looked up in the resource strings by a fixed key.
/// </summary>
internal sealed class NameProvider : NameProviderBase
{
	public override string GetDisplayName()
	{
		return ResourceStrings.GetText(-924509176);
	}
}
