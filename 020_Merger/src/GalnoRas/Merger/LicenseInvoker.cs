/*
 * Hands out TrustAnchor objects that all share one lazily created EntryRegistry, and opens a
 * decrypting stream over an embedded manifest resource. AcquireLease is synchronized, so
 * concurrent first calls still create only one registry.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace GalnoRas.Merger
{
	static class LicenseInvoker
	{
		private static EntryRegistry registry = null;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static TrustAnchor AcquireLease()
		{
			if (registry == null)
			{
				registry = new EntryRegistry();
			}

			return new TrustAnchor(registry);
		}

        public static string GetResourceKey()
        {
            return "28cb976395b64fbba142472d7fc6ed14";
        }

        [ThreadStatic]
        private static Stream resourceStream = null;

        public static Stream GetResourceStream()
        {
            if (resourceStream == null)
            {
                // The resource name passed here is the same string that GetResourceKey returns.
                resourceStream = EncryptedStreamFactory.CreateDecryptingStream(typeof(LicenseInvoker).Assembly.GetManifestResourceStream("28cb976395b64fbba142472d7fc6ed14"), new byte[] { /* key placeholder */ }, GetResourceKey());
            }

            return resourceStream;
        }
    }
}
