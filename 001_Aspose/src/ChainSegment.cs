/*
 * Key wrapper that pairs a chain length, which must be between 1 and 8, with an EncryptionHeader2
 * payload. It can be obtained from an existing instance, a BinaryReader, a Stream or a byte array,
 * and ToBytes writes the index followed by the payload bytes. Wrap reads a PackageManifest
 * expecting GetCount entries and builds a decryptor from the last entry's header, or from the
 * payload when there are no entries. Unwrap walks a decryptor's key pairs from the payload, checks
 * each link with MerkleTreeBuilder.VerifyTreeRoot, and then lets the final header unwrap.
 */
using System;
using System.IO;

internal sealed partial class ChainSegment : BinaryBlockBase, IKeyWrapper
{
    private readonly int index;

    private readonly EncryptionHeader2 payload;

    public ChainSegment(int segmentIndex, EncryptionHeader2 header)
        : base(false)
    {
        index = segmentIndex;
        // A null header is rejected immediately, so payload is never null for later Equals,
        // GetHashCode and ToBytes calls.
        payload = header ?? throw new ArgumentNullException(StringTable.xjd(-301615033));
    }

    /// <summary>
    /// Type checks run in this order. Any other type, including null, ends in ArgumentException.
    /// </summary>
    public static ChainSegment FromObject(object source)
    {
        if (source is ChainSegment result)
        {
            return result;
        }

        if (source is BinaryReader reader)
        {
            return ReadFrom(reader);
        }

        if (source is Stream stream)
        {
            return boov(stream);
        }

        if (source is byte[] data)
        {
            return FromBytes(data);
        }

        throw new ArgumentException(string.Format(StringTable.xjd(-301614885), source));
    }

    internal static ChainSegment ReadFrom(BinaryReader reader)
    {
        int segmentIndex = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
        // Accepts only values from 1 to 8 inclusive. For example, 0 or 9 throws before the header
        // is read.
        if (segmentIndex < 1 || segmentIndex > 8)
        {
            throw new InvalidDataException(string.Format(StringTable.xjd(-301614660), segmentIndex));
        }

        EncryptionHeader2 header = EncryptionHeader2.ReadFrom(reader);
        return new ChainSegment(segmentIndex, header);
    }

    internal static ChainSegment FromBytes(byte[] data)
    {
        return boov(data, 0, data.Length);
    }

    public int GetIndex()
    {
        return index;
    }

    /// <summary>
    /// Returns the same value as GetIndex. Wrap and Unwrap use it as the expected chain length.
    /// </summary>
    public int GetCount()
    {
        return index;
    }

    public EncryptionHeader2 GetPayload()
    {
        return payload;
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }

        if (!(obj is ChainSegment other))
        {
            return false;
        }

        // Two segments are equal only when both the index and the payload match. GetHashCode
        // combines the same two fields as 31*index + payload hash, which keeps it consistent with
        // equality.
        if (index == other.index)
        {
            return payload.Equals(other.payload);
        }

        return false;
    }

    public override int GetHashCode()
    {
        int hash = index;
        return 31 * hash + payload.GetHashCode();
    }

    public override byte[] ToBytes()
    {
        return HashBuilder.aujl().aujl(index).aujl(payload.ToBytes()).aujm();
    }

    public Decryptor Wrap(byte[] data)
    {
        PackageManifest manifest = null;
        try
        {
            // Only IOException is rewrapped, as a general Exception. Other failures from Read
            // propagate unchanged.
            manifest = PackageManifest.Read(data, GetCount());
        }
        catch (IOException inner)
        {
            throw new Exception(StringTable.xjd(-301614603), inner);
        }

        KeyPair[] pairs = manifest.GetEntriesInternal();
        EncryptionHeader2 header = GetPayload();
        // With an empty manifest the segment's own payload is used. Otherwise the header of the
        // last entry drives the decryptor.
        if (pairs.Length != 0)
        {
            header = pairs[pairs.Length - 1].GetSecond();
        }

        return header.CreateDecryptorFromSource(manifest.GetTrailer()).bgtf(pairs);
    }

    public bool Unwrap(Decryptor decryptor)
    {
        KeyPair[] pairs = decryptor.bgtm();
        // A chain of length n needs n − 1 links. For example, index 3 accepts exactly 2 pairs.
        if (pairs.Length != GetCount() - 1)
        {
            return false;
        }

        EncryptionHeader2 current = GetPayload();
        bool failed = false;
        for (int i = 0; i < pairs.Length; i++)
        {
            EncodedDataBlock block = pairs[i].GetFirstCopy();
            EncryptionHeader2 next = pairs[i].GetSecond();
            // Each block must match the current header and the fingerprint of the next header. A
            // failure is recorded, but the loop still advances, so current always ends on the last
            // header.
            if (!MerkleTreeBuilder.VerifyTreeRoot(current, block, next.BuildFingerprint()))
            {
                failed = true;
            }

            current = next;
        }

        // The non-short-circuiting & means current.Unwrap runs even after a failed link. The
        // result is true only when every link verified and the final unwrap succeeds.
        return !failed & current.Unwrap(decryptor);
    }
}
