/// <summary>
/// Contract for an item that reports its Owner descriptor, its display name and whether it is
/// enabled.
/// </summary>
internal interface IDescribed
{
	Owner GetDescriptor();

	string GetDisplayName();

	bool IsEnabled();
}
