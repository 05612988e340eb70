/*
 * Declares an empty abstract base class for Ofx request types.
 */
namespace Aspose.Finance.Ofx
{
	public abstract class AbstractRequest
	{
		protected AbstractRequest()
		{
		}
	}
}
