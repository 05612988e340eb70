/*
 * Holds a process-wide test-mode switch, read at each MeteredBillingService construction, and
 * builds a user-agent from product name and version.
 */
using Aspose.Cells.Internal.Porting;

namespace Zalvetor.Metered
{
    class MeteredConfig
    {
		private static bool gTestMode;

		public static string GetUserAgent()
		{
			return PalMiscUtil.GetProductName() + " " + PalMiscUtil.GetProductVersion();
		}

		internal static void SetTestMode(bool testMode = true)
		{
			gTestMode = testMode;
		}

		internal static bool IsTestMode
		{
			get { return gTestMode; }
		}
	}
}
