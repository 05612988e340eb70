/*
 * Declares a concrete, empty response message set deriving from AbstractTopLevelMessageSet.
 */
namespace Aspose.Finance.Ofx
{
	public class AbstractResponseMessageSet : AbstractTopLevelMessageSet
	{
		public AbstractResponseMessageSet()
		{
		}
	}
}
