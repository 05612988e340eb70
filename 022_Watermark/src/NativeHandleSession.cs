/*
 * Session that works through native key-storage calls. The constructor computes rounds and block
 * sizes from the key size, opens a storage provider, and imports into it a key blob built from the
 * parameters. Dispose releases both native handles.
 */
using System;

internal sealed partial class NativeHandleSession : ReaderBase, IDisposable
{
    protected NCryptNative.ProviderHandle Handle;
    protected NCryptNative.KeyHandle Session;
    protected int rounds;
    private int inputBlockSize;
    private int outputBlockSize;
    private byte[] inputBuffer;
    private byte[] outputBuffer;
    private bool processed;

    protected NativeHandleSession(bool forEncryption, ValuePair parameters)
    {
        // Checked first because both the key size and the key blob are read from parameters.
        if (parameters == null)
        {
            throw new ArgumentNullException(StringLookup.aix(1145204021));
        }
        int keySize = parameters.dtb().doo();
        rounds = dso(keySize);
        bsg(bsg(keySize, forEncryption));
        bsh(bsh(keySize, forEncryption));
        // The provider must be open before the import, because the import takes Handle. Each
        // native status goes through NCryptNative.ThrowIfError.
        NCryptNative.ThrowIfError(NCryptNative.NCryptOpenStorageProvider(out Handle, StringLookup.aix(1145204004), 0u));
        string blobType;
        byte[] keyBlob = __n2112072090476f0e4590fdc5(parameters, out blobType);
        NCryptNative.ThrowIfError(NCryptNative.NCryptImportKey(Handle, IntPtr.Zero, blobType, IntPtr.Zero, out Session, keyBlob, keyBlob.Length, 64u));
    }

    private static bool nativeAvailable = true;

    public void Dispose()
    {
        if (Handle != null)
        {
            // Each handle is set to null after disposal, so a second Dispose call does nothing.
            Handle.Dispose();
            Handle = null;
        }
        if (Session != null)
        {
            Session.Dispose();
            Session = null;
        }
    }
}
