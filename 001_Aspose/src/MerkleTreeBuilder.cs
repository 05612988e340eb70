/*
 * Builds and checks a hash-tree signature. CreateHashState prepares a CipherEntry for 2^rank
 * leaves, and ComputeTreeHash streams data through that entry's Decryptor and packages the result
 * as an EncodedDataBlock. To verify, the data is fed into a Decryptor obtained from the header,
 * the path from leaf to root is recomputed from the block's stored sibling rows, and the header
 * checks the resulting root. Every hash input is the header salt, a node index and a tag, followed
 * by the node content.
 */
using System;

static class MerkleTreeBuilder
{
    /// <summary>
    /// Tag mixed into the leaf hash; SecondTag is used for every interior node, so leaf and
    /// interior inputs differ.
    /// </summary>
    internal static ushort FirstTag = 33410;

    internal static ushort SecondTag = 33667;

    public static CipherEntry CreateHashState(FormatPreset preset, AlgorithmId algorithm, int index, byte[] identifier, byte[] seed)
    {
        // A null seed is rejected in the same way as one shorter than GetDepth() bytes.
        if (seed == null || seed.Length < preset.GetDepth())
        {
            throw new ArgumentException(string.Format(StringTable.xjd(-301613350), preset.GetDepth()));
        }
        // Leaf count for the tree: rank 5 gives 32.
        int num = 1 << preset.GetRank();
        return new CipherEntry(preset, algorithm, index, identifier, num, seed);
    }

    public static EncodedDataBlock ComputeTreeHash(CipherEntry entry, byte[] data)
    {
        Decryptor decryptor = entry.anll();
        decryptor.WriteBytes(data, 0, data.Length);
        return MerkleTreeBuilder.CreateTreeRoot(decryptor);
    }

    public static EncodedDataBlock CreateTreeRoot(Decryptor decryptor)
    {
        KeyBlob3 keyBlob = gei.bblz(decryptor.bgti(), decryptor.bgtg(), decryptor.bgtf());
        return new EncodedDataBlock(decryptor.bgti().asnb(), keyBlob, decryptor.bgtk(), decryptor.bgth());
    }

    public static bool VerifyTreeRoot(EncryptionHeader2 header, EncodedDataBlock block, byte[] data)
    {
        Decryptor decryptor = header.CreateDecryptorFromSource(block);
        BigEndianWriters.WriteBytes(data, (IByteStream)decryptor);
        return MerkleTreeBuilder.VerifyTreeRoot(header, decryptor);
    }

    public static bool VerifyTreeRoot(EncryptionHeader2 header, byte[] signature, byte[] data)
    {
        Decryptor decryptor = header.Wrap(signature);
        BigEndianWriters.WriteBytes(data, (IByteStream)decryptor);
        return MerkleTreeBuilder.VerifyTreeRoot(header, decryptor);
    }

    public static bool VerifyTreeRoot(EncryptionHeader2 header, Decryptor decryptor)
    {
        EncodedDataBlock block = (EncodedDataBlock)decryptor.bgtl();
        FormatPreset preset = block.GetTable();
        int rank = preset.GetRank();
        byte[][] rows = block.GetRows();
        byte[] leaf = gei.bblz(decryptor);
        // Nodes are numbered heap-style, with the root at 1 and leaves starting at 2^rank; rank 3
        // and index 2 give node 10.
        int nodeIndex = (1 << rank) + block.GetIndex();
        byte[] salt = header.GetSalt();
        IByteStream stream = BigEndianWriters.CreateWriterFor(preset);
        byte[] array = new byte[stream.Position()];
        stream.WriteBytes(salt, 0, salt.Length);
        BigEndianWriters.WriteInt32(nodeIndex, stream);
        BigEndianWriters.WriteInt16((short)MerkleTreeBuilder.FirstTag, stream);
        stream.WriteBytes(leaf, 0, leaf.Length);
        stream.ReadBytes(array, 0);
        int num = 0;
        // Each step hashes the current node with its sibling from rows[num], left child first; an
        // odd index is a right child, so the sibling comes first. For rank 2 and index 1, node 5
        // is odd (sibling first, parent 2), then node 2 is even (current first, parent 1), and the
        // loop stops at the root.
        while (nodeIndex > 1)
        {
            if ((nodeIndex & 1) == 1)
            {
                stream.WriteBytes(salt, 0, salt.Length);
                BigEndianWriters.WriteInt32(nodeIndex / 2, stream);
                BigEndianWriters.WriteInt16((short)MerkleTreeBuilder.SecondTag, stream);
                stream.WriteBytes(rows[num], 0, rows[num].Length);
                stream.WriteBytes(array, 0, array.Length);
                stream.ReadBytes(array, 0);
            }
            else
            {
                stream.WriteBytes(salt, 0, salt.Length);
                BigEndianWriters.WriteInt32(nodeIndex / 2, stream);
                BigEndianWriters.WriteInt16((short)MerkleTreeBuilder.SecondTag, stream);
                stream.WriteBytes(array, 0, array.Length);
                stream.WriteBytes(rows[num], 0, rows[num].Length);
                stream.ReadBytes(array, 0);
            }
            nodeIndex /= 2;
            num++;
            // If the sibling rows run out before the root is reached, verification fails.
            if (num == rows.Length && nodeIndex > 1)
            {
                return false;
            }
        }
        // array now holds the recomputed root, which the header compares.
        return header.VerifyVerifier(array);
    }
}
