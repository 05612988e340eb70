/*
 * Buffers message bytes and hands them, with a key and a CipherCore, to BufferStream either to
 * produce a byte array or to check one. Configure must run first: it unwraps the parameters, picks
 * signing or verifying mode from forSigning, resolves the core from the key's table and seeds the
 * buffer with a context array. WriteByte and WriteBytes then append data. In signing mode Buffer
 * returns the produced array, and in verifying mode TryWrite checks a supplied one.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed partial class EncryptionSession2 : IBinaryChannel
{
    private readonly ExtendedFormatTable descriptor;

    private readonly bool noRandom;

    private readonly BufferStream data = new BufferStream();

    private WriteStream signingKey;

    private SignatureKey verifyingKey;

    private RandomSource3 random;

    private CipherCore core;

    public string Label
    {
        get
        {
            return descriptor.bphx();
        }
    }

    /// <summary>
    /// Rejects a null table and any table whose bphz() is non-null.
    /// </summary>
    public EncryptionSession2(ExtendedFormatTable table, bool withoutRandom)
    {
        if (table == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301858745));
        }
        if (table.bphz() != null)
        {
            throw new ArgumentException(StringTable.xjd(-301858372), StringTable.xjd(-301858409));
        }
        descriptor = table;
        noRandom = withoutRandom;
    }

    public void Configure(bool forSigning, CipherParameters parameters)
    {
        byte[] context;
        // KeyConverter2.akhe, called with 0 and 255, removes the context from the parameters; the
        // context may come back null.
        parameters = KeyConverter2.akhe(parameters, 0, 255, out context);
        if (forSigning)
        {
            RandomSource3 randomSource;
            // In signing mode a random source is also unwrapped, and what remains must be a
            // WriteStream or the cast throws InvalidCastException.
            parameters = KeyConverter2.akhe(parameters, out randomSource);
            signingKey = (WriteStream)(object)parameters;
            verifyingKey = null;
            // With noRandom set, random stays null even when a source was supplied.
            random = noRandom ? null : QueryFactory.Create(randomSource);
            core = ResolveCore(signingKey.axen());
        }
        else
        {
            // Clearing the other key leaves only one of signingKey and verifyingKey set, and
            // Buffer and TryWrite test exactly that.
            signingKey = null;
            verifyingKey = (SignatureKey)(object)parameters;
            random = null;
            core = ResolveCore(verifyingKey.axen());
        }
        // A null context is passed on as an empty array.
        data.bjwl(context ?? new byte[0]);
    }

    public void WriteByte(byte value)
    {
        data.WriteByte(value);
    }

    public void WriteBytes(byte[] buffer, int offset, int count)
    {
        data.Write(buffer, offset, count);
    }

    /// <summary>
    /// Reads core, so Configure must have run first or this throws NullReferenceException.
    /// </summary>
    public int Position()
    {
        return core.workingSize;
    }

    public byte[] Buffer()
    {
        if (signingKey == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301858420));
        }
        return data.bjwl(signingKey, core, random);
    }

    public bool TryWrite(byte[] signature)
    {
        if (verifyingKey == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301858353));
        }
        return data.bjwl(verifyingKey, core, signature);
    }

    public void Flush()
    {
        data.bjwl();
    }

    /// <summary>
    /// Compares references: the key's table must return the same CipherAlgorithm3 instance as the
    /// session's descriptor, otherwise ArgumentException is thrown.
    /// </summary>
    private CipherCore ResolveCore(ExtendedFormatTable table)
    {
        CipherAlgorithm3 algorithm = table.bpia();
        if ((object)algorithm != (object)descriptor.bpia())
        {
            throw new ArgumentException(StringTable.xjd(-301807354), StringTable.xjd(-301858541));
        }
        return algorithm.GetProvider();
    }

    private sealed partial class BufferStream : MemoryStream
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int offset;

        public BufferStream()
        {
        }
    }
}
