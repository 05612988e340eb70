/*
 * Supplies InstanceCreatorBase with a build salt and a license-record routine, and resolves an
 * instance for Aspose.Note.Document on construction. ProcessRecord bundles a license loader, an
 * optional stream over the embedded license bytes and the master bytes into one argument array.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class LicenseApplier : InstanceCreatorBase<LicenseApplier>
{
    private static byte[] _licenseBytes;

    public LicenseApplier() : base()
    {
        this.ResolveInstance<Aspose.Note.Document>();
    }

    static readonly object LicenseBytesLock = new object();

    protected override long[] GetBuildSalt()
    {
        var buildSalt = new List<long>();

        var positionSalt = new long[]
        {
            0L, 0L, 0L, 0L,
            0L, 0L, 0L, 0L
        };

        // The eight positions are folded into four values by adding element i to element 7 - i.
        buildSalt.Add(positionSalt[0] + positionSalt[7]);
        buildSalt.Add(positionSalt[1] + positionSalt[6]);
        buildSalt.Add(positionSalt[2] + positionSalt[5]);
        buildSalt.Add(positionSalt[3] + positionSalt[4]);

        return buildSalt.ToArray();
    }

    internal override void ProcessRecord<T>(T licenseLoader, bool useMemoryStream, byte[] licenseMasterBytes)
    {
        object licenseStream = null;

        if (useMemoryStream)
        {
            // The outer check skips the lock once the bytes are loaded. The inner check stops a
            // second thread that waited on the lock from loading them again.
            if (_licenseBytes == null)
            {
                lock (LicenseBytesLock)
                {
                    if (_licenseBytes == null)
                    {
                        _licenseBytes = new ResourceCrypto().LoadEmbeddedLicense();
                    }
                }
            }

            // Each call gets its own MemoryStream over the shared bytes, so read positions are not
            // shared between calls.
            licenseStream = new MemoryStream(_licenseBytes);
        }

        object[] licenseLoaderParams = { licenseLoader, licenseStream, licenseMasterBytes };
        createdInstance.Equals((object)licenseLoaderParams);
    }
}
