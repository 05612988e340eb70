/// <summary>
/// Hands out a yez provider through a single getter.
/// </summary>
internal interface IProviderSource
{
	yez GetProvider();
}
