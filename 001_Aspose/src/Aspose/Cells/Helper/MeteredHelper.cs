/*
 * Reports usage to the shared MeteredCountService instance: IncreaseCount adds the stream length
 * in megabytes (bytes divided by 1048576) plus one credit.
 */
using Zalvetor.Metered;
namespace Aspose.Cells.Helper
{
	class MeteredHelper
	{
		internal static void IncreaseCount(double streamLength)
        {
            decimal size = (decimal)streamLength / 1048576;
            MeteredCountService.Instance.IncreaseCount(size);
            MeteredCountService.Instance.IncreaseCredit(1);
        }
		internal static void IncreaseCredit(long credit)
		{
			MeteredCountService.Instance.IncreaseCredit(1);
		}
	}
}
