/*
 * Holds up to 32 bytes with an optional ProtectionInfo header and an active flag; all four
 * accessors lock on the instance.
 */
using System;

internal sealed class KeyMaterial3 : pg
{
    private readonly byte[] data;
    private readonly ProtectionInfo protection;
    private bool active;

    internal KeyMaterial3(byte[] serialized, ProtectionInfo protectionInfo)
    {
        if (serialized == null)
        {
            throw new ArgumentNullException("serialized");
        }
        if (serialized.Length > 32)
        {
            throw new ArgumentException("Array may have maximum length of 32 bytes", "serialized");
        }
        this.data = ArrayCopier.acrp(serialized);
        this.protection = protectionInfo;
        // Active only with at least one byte and a header; Reset clears the flag and nothing sets
        // it again.
        this.active = serialized.Length != 0 && protectionInfo != null;
    }

    public ProtectionInfo Header()
    {
        lock (this)
        {
            // Callers get a Clone of the header, while Payload returns the stored array field
            // itself.
            return this.protection == null ? null : this.protection.Clone();
        }
    }

    public byte[] Payload()
    {
        lock (this)
        {
            return this.data;
        }
    }

    public void Reset()
    {
        lock (this)
        {
            this.active = false;
        }
    }

    public bool IsComplete()
    {
        lock (this)
        {
            return this.active;
        }
    }
}
