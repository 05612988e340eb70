/*
 * Validates and activates a public and private key pair through a new BalanceSync, and reads
 * consumption figures from the shared instance returned by BalanceSync.GetInstance.
 */
using System;

namespace Aspose.Finance
{
	public class Metered
	{
		#region Constructor

		public Metered()
		{
		}

		#endregion

		#region Public Methods

		public void SetMeteredKey(string publicKey, string privateKey)
		{
			// Null and empty keys both throw ArgumentNullException; Activate returning false
			// throws InvalidOperationException, so success returns silently.
			if (publicKey == null || publicKey.Length == 0)
			{
				throw new ArgumentNullException(StringTable2.fmp(1901580153));
			}
			if (privateKey == null || privateKey.Length == 0)
			{
				throw new ArgumentNullException(StringTable2.fmp(1901580130));
			}

			BalanceSync balanceSync = new BalanceSync();
			if (!balanceSync.Activate(publicKey, privateKey))
			{
				throw new InvalidOperationException(StringTable2.fmp(1901580143));
			}
		}

		public static decimal GetConsumptionQuantity()
		{
			return BalanceSync.GetInstance().GetBalance();
		}

		public static decimal GetConsumptionCredit()
		{
			return BalanceSync.GetInstance().GetBonus();
		}

		#endregion
	}
}
