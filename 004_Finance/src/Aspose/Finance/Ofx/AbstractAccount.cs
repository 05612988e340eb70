/*
 * Declares an empty abstract base class for Ofx account types.
 */
namespace Aspose.Finance.Ofx
{
	public abstract class AbstractAccount
	{
		protected AbstractAccount()
		{
		}
	}
}
