/*
 * Session whose input and output block sizes are fixed at construction from the key size of its
 * parameters and the encryption direction. It can release an inner resource held through
 * ResourceHolder.
 */
using System;

internal sealed partial class DisposableSession : ReaderBase, IDisposable
{
    private readonly ValuePair parameters;
    private readonly bool forEncryption;
    private readonly bool enabled;
    private readonly int inputBlockSize;
    private readonly int outputBlockSize;
    private ResourceHolder holder;
    private bool initialized;
    private readonly object syncRoot = new object();

    public DisposableSession(bool forEncryption, ValuePair parameters, bool enabled = false)
    {
        this.forEncryption = forEncryption;
        this.parameters = parameters;
        this.enabled = enabled;
        // The key size is read once, and both bks and bkt receive it together with forEncryption.
        int keySize = parameters.dtb().doo();
        inputBlockSize = bks(keySize, forEncryption);
        outputBlockSize = bkt(keySize, forEncryption);
    }

    public void Dispose()
    {
        // If holder is null or its resource is not IDisposable, nothing happens and holder keeps
        // its value. Once holder has been cleared, later calls do nothing.
        IDisposable disposable = (object)holder?.resource as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
            holder = null;
        }
    }

    private sealed class ResourceHolder
    {
        public bool isOwned;
        public ReaderBase resource;
    }
}
