using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class LicenseKeyLoader : InstanceCreatorBase<LicenseKeyLoader>
{
    private static byte[] _licenseBytes;

    public LicenseKeyLoader()
    {
        ResolveInstance<Aspose.Zip.Archive>();
    }

    private static readonly object LicenseBytesLock = new object();

    protected override long[] GetKeyParts()
    {
        var keyParts = new List<long>();
        long[] parts = { 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L };
        long first = parts[0] + parts[1];
        long second = parts[2] + parts[3];
        long third = parts[4] + parts[5];
        long fourth = parts[6] + parts[7];
        keyParts.Add(first);
        keyParts.Add(second);
        keyParts.Add(third);
        keyParts.Add(fourth);
        return keyParts.ToArray();
    }

    internal override void ProcessRecord<T>(T record, bool useEmbeddedLicense, byte[] data)
    {
        object licenseStream = null;
        if (useEmbeddedLicense)
        {
            // Double-checked lock, so the embedded licence is read once and shared by all
            // instances.
            if (_licenseBytes == null)
            {
                lock (LicenseBytesLock)
                {
                    if (_licenseBytes == null)
                        _licenseBytes = new ResourceCrypto().LoadEmbeddedLicense();
                }
            }
            // A fresh stream is created on every call, so callers never share a stream position.
            licenseStream = new MemoryStream(_licenseBytes);
        }
        object[] arguments = { record, licenseStream, data };
        createdInstance.Equals(arguments);
    }

    internal override byte[] EncodeText(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }
}
