/*
 * Declares an empty abstract base class for Ofx account information types.
 */
namespace Aspose.Finance.Ofx
{
	public abstract class AbstractAccountInfo
	{
		protected AbstractAccountInfo()
		{
		}
	}
}
