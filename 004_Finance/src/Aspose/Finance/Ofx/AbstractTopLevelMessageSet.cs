namespace Aspose.Finance.Ofx
{
	public abstract class AbstractTopLevelMessageSet
	{
		protected AbstractTopLevelMessageSet()
		{
		}
	}
}
