/*
 * Supplies a single Provider2 instance through GetProvider.
 */
namespace DraneZo
{
	internal interface IDescriptorProvider
	{
		Provider2 GetProvider();
	}
}
