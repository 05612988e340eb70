/*
 * Single-method contract that returns a Provider.
 */
#pragma warning disable CS1591
internal interface IProviderHolder
{
	Provider GetProvider();
}
#pragma warning restore CS1591
