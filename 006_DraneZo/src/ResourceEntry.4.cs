/// <summary>
/// An entry with a ResourceOwner and unsigned offset and length fields.
/// </summary>
internal sealed class ResourceEntry : ResourceEntryBase
{
	internal ResourceOwner Owner;

	internal uint Offset;

	internal uint Length;
}
