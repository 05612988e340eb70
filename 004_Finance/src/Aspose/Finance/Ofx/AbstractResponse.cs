/*
 * Declares an empty abstract base class for Ofx response types.
 */
namespace Aspose.Finance.Ofx
{
	public abstract class AbstractResponse
	{
		protected AbstractResponse()
		{
		}
	}
}
