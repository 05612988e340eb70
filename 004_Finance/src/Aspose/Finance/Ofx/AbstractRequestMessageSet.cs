/*
 * Declares an empty abstract request message set deriving from AbstractTopLevelMessageSet.
 */
namespace Aspose.Finance.Ofx
{
	public abstract class AbstractRequestMessageSet : AbstractTopLevelMessageSet
	{
		protected AbstractRequestMessageSet()
		{
		}
	}
}
