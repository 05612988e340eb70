/*
 * Subclass of kxz that passes six values from mty.dfeg to cazt with evb.Internal, and reports two
 * types through Type overrides.
 */
using System;
using System.Runtime.CompilerServices;

namespace GalnoRasConversionCsharpJavaPortingTestsApp
{
	internal sealed class KeyRegistration : kxz
	{
		static KeyRegistration()
		{
			// Runs once before the class is first used, so goex already holds aaez when returned.
			goex = typeof(aaez);
		}

		public override void __n9ebd40894826bcb1f3e16faa()
		{
			// The six calls run in this order, each with evb.Internal.
			cazt(mty.dfeg(588899356), evb.Internal);
			cazt(mty.dfeg(588422333), evb.Internal);
			cazt(mty.dfeg(588899374), evb.Internal);
			cazt(mty.dfeg(588899322), evb.Internal);
			cazt(mty.dfeg(588899339), evb.Internal);
			cazt(mty.dfeg(588899392), evb.Internal);
		}

		[SpecialName]
		public override Type __n52aaf4a6a835a1efa26e614e()
		{
			return goex;
		}

		[SpecialName]
		protected override Type __n46368c258bc8d77a124cdcef()
		{
			return youi.bygc;
		}
	}
}
