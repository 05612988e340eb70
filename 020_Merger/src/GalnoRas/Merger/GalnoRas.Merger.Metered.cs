/*
 * Forwards metering calls to LicenseInvoker.bug(). The static constructor runs Initialize once,
 * before the class is first used. SetMeteredKey hands over a key pair together with the instance.
 * Merger calls ReportConsumption with a byte count and then ReportCompletion after each successful
 * operation.
 */
using GalnoRas;
using GalnoRas.Merger.Domain.Common;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Xml.Serialization;

namespace GalnoRas.Merger
{
	public class Metered
	{
		static Metered() {
			Initialize();
		}

		public Metered() {
		}

		public void SetMeteredKey(string publicKey, string privateKey) {
			object[] obj = new object[3] {
				this,
				publicKey,
				privateKey
			};
			LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", obj);
		}

		public static decimal GetConsumptionQuantity() {
			// The returned object is unboxed straight to decimal, so the invoked call must return
			// a boxed decimal or an InvalidCastException is thrown; GetConsumptionCredit works the
			// same way.
			return (decimal)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "TqJ0TLSU?8", (object[])null);
		}

		public static decimal GetConsumptionCredit() {
			return (decimal)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "TqJ0TNMPj:", (object[])null);
		}

		internal static void ReportConsumption(long totalFileSize) {
			object[] obj = new object[1] {
				totalFileSize
			};
			LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", obj);
		}

		internal static void ReportCompletion() {
			LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "TqJ0TMkk?i", (object[])null);
		}

		private static void Initialize() {
			LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "TqJ0TXJB$s", (object[])null);
		}
	}
}
