/*
 * Derives key bytes of a requested length by iterated hashing of a static diversifier together
 * with the user and owner byte data, using the hash algorithm and iteration count set beforehand.
 * DeriveUserKey and DeriveOwnerKey differ only in the diversifier they pass to DeriveKey. Each
 * round hashes the diversifier and a combined input, rehashes the digest, then adds the digest
 * back into that input so the next round's digest differs.
 */
using System;

internal sealed class KeyDerivation
{
    private static byte[] userKeyId;

    private static byte[] ownerKeyId;

    private DraneZo.DigestHashAlgorithm hashAlgorithm;

    private int iterationCount;

    private byte[] ownerData;

    private byte[] userData;

    public DraneZo.DigestHashAlgorithm GetHashAlgorithm()
    {
        return hashAlgorithm;
    }

    public void SetHashAlgorithm(DraneZo.DigestHashAlgorithm value)
    {
        hashAlgorithm = value;
    }

    public int GetIterationCount()
    {
        return iterationCount;
    }

    public void SetIterationCount(int value)
    {
        iterationCount = value;
    }

    public byte[] GetOwnerData()
    {
        return ownerData;
    }

    public void SetOwnerData(byte[] value)
    {
        ownerData = value;
    }

    public byte[] GetUserData()
    {
        return userData;
    }

    public void SetUserData(byte[] value)
    {
        userData = value;
    }

    /// <summary>
    /// Adds addend plus one to the big-endian number at target[offset..offset+addend.Length),
    /// carrying from the last byte toward the first and dropping any final carry; e.g. FF FF plus
    /// 00 01 plus one wraps to 00 01.
    /// </summary>
    private void AddWithCarry(byte[] target, int offset, byte[] addend)
    {
        int sum = (addend[addend.Length - 1] & 255) + (target[offset + addend.Length - 1] & 255) + 1;
        target[offset + addend.Length - 1] = (byte)sum;
        sum >>= 8;
        for (int index = addend.Length - 2; index >= 0; index--)
        {
            sum += (addend[index] & 255) + (target[offset + index] & 255);
            target[offset + index] = (byte)sum;
            sum >>= 8;
        }
    }

    /// <summary>
    /// Cycles source to fill a length rounded up to a multiple of blockSize: 3 bytes give 64, 70
    /// bytes give 128; null or empty gives an empty array.
    /// </summary>
    private static byte[] Repeat(byte[] source, int blockSize)
    {
        if (source == null || source.Length == 0)
        {
            return new byte[0];
        }

        byte[] result = new byte[blockSize * ((source.Length + blockSize - 1) / blockSize)];
        for (int index = 0; index != result.Length; index++)
        {
            result[index] = source[index % source.Length];
        }

        return result;
    }

    private byte[] DeriveKey(byte[] diversifier, int length)
    {
        System.Security.Cryptography.HashAlgorithm hash = DigestHelper2.GetHashAlgorithm(GetHashAlgorithm());
        int hashLength = hash.HashSize >> 3;
        int blockSize = 64;
        byte[] result = new byte[length];

        byte[] userBlock = Repeat(userData, blockSize);
        byte[] ownerBlock = Repeat(ownerData, blockSize);

        byte[] input = new byte[userBlock.Length + ownerBlock.Length];
        System.Buffer.BlockCopy(userBlock, 0, input, 0, userBlock.Length);
        System.Buffer.BlockCopy(ownerBlock, 0, input, userBlock.Length, ownerBlock.Length);

        byte[] block = new byte[blockSize];
        // Rounds needed to cover length: with a 20-byte digest and length 24 this is 2, and the
        // last round copies only 4 bytes.
        int blockCount = (length + hashLength - 1) / hashLength;
        for (int round = 1; round <= blockCount; round++)
        {
            hash.TransformBlock(diversifier, 0, diversifier.Length, diversifier, 0);
            hash.TransformFinalBlock(input, 0, input.Length);
            byte[] digest = hash.Hash;
            hash.Initialize();
            // Runs iterationCount minus one extra hashes, so a count of 3 hashes twice more and a
            // count of 1 keeps the first digest.
            for (int iteration = 1; iteration != iterationCount; iteration++)
            {
                digest = hash.ComputeHash(digest, 0, digest.Length);
            }

            for (int index = 0; index != block.Length; index++)
            {
                block[index] = digest[index % digest.Length];
            }

            // Treats input as 64-byte big-endian numbers and adds the repeated digest plus one to
            // each, which changes the input for the next round.
            for (int part = 0; part != input.Length / blockSize; part++)
            {
                AddWithCarry(input, part * blockSize, block);
            }

            int offset = (round - 1) * hashLength;
            if (round == blockCount)
            {
                System.Buffer.BlockCopy(digest, 0, result, offset, result.Length - offset);
            }
            else
            {
                System.Buffer.BlockCopy(digest, 0, result, offset, digest.Length);
            }
        }

        return result;
    }

    public byte[] DeriveUserKey(int length)
    {
        return DeriveKey(userKeyId, length);
    }

    public byte[] DeriveOwnerKey(int length)
    {
        return DeriveKey(ownerKeyId, length);
    }
}
