/*
 * Derives key bytes from a password and an owner salt by repeated hashing, with a configurable
 * hash algorithm and iteration count. Callers set the algorithm, the iteration count and both byte
 * arrays first, then call DeriveFirstKey or DeriveSecondKey. The two differ only in the static
 * diversifier block that is hashed ahead of the seed. DeriveKey produces one hash-sized chunk per
 * round and folds each chunk back into the seed through AddBlock before the next round.
 */
using System;
using System.Security.Cryptography;
using DraneZo;

internal sealed class EncryptionKeyDeriver
{
    private static byte[] firstDiversifier = new byte[32];

    private static byte[] secondDiversifier = new byte[8];

    private DigestHashAlgorithm hashAlgorithm;

    private int iterations;

    private byte[] passwordBytes;

    private byte[] ownerBytes;

    public DigestHashAlgorithm GetHashAlgorithm()
    {
        var self = this;

        return self.hashAlgorithm;
    }

    public void SetHashAlgorithm(DigestHashAlgorithm dha)
    {
        hashAlgorithm = dha;
    }

    public int GetIterations()
    {
        var self = this;

        return self.iterations;
    }

    public void SetIterations(int value)
    {
        iterations = value;
    }

    public byte[] GetPasswordBytes()
    {
        var self = this;

        return self.passwordBytes;
    }

    public void SetPasswordBytes(byte[] value)
    {
        passwordBytes = value;
    }

    public byte[] GetOwnerBytes()
    {
        var self = this;

        return self.ownerBytes;
    }

    public void SetOwnerBytes(byte[] value)
    {
        ownerBytes = value;
    }

    private void AddBlock(byte[] target, int offset, byte[] block)
    {
        // Adds block plus one to the block-sized big-endian number at target[offset], carrying
        // from the last byte forward and dropping the final carry. For example, a last block byte
        // of 0xFF and a target byte of 0x01 give 0x101, which stores 0x01 and carries 1.
        int num = (block[block.Length - 1] & 255) + (target[offset + block.Length - 1] & 255) + 1;
        target[offset + block.Length - 1] = (byte)num;
        num >>= 8;

        for (int i = block.Length - 2; i >= 0; i--)
        {
            num += (block[i] & 255) + (target[offset + i] & 255);
            target[offset + i] = (byte)num;
            num >>= 8;
        }
    }

    private byte[] DeriveKey(byte[] diversifier, int length)
    {
        int blockSize, j;
        byte[] hash;

        HashAlgorithm digest = DigestAlgorithms.CreateHashAlgorithm(GetHashAlgorithm());

        int hashSize = digest.HashSize >> 3; // bits/8 = bytes
        blockSize = 64;
        int i, k, l;
        byte[] ret = new byte[length];
        byte[] vsalt;
        // use salt, if provided
        if (ownerBytes != null && ownerBytes.Length > 0)
        {
            // Salt and password are each repeated to fill whole 64-byte blocks: a 10-byte value
            // fills 64 bytes and a 70-byte value fills 128. A null or empty value contributes
            // nothing.
            vsalt = new byte[blockSize * ((ownerBytes.Length + blockSize - 1) / blockSize)];
            for (i = 0; i != vsalt.Length; i++)
            {
                vsalt[i] = ownerBytes[i % ownerBytes.Length];
            }
        }
        else
        {
            vsalt = new byte[0];
        }

        // use password, if provided
        byte[] vpwd;
        if (passwordBytes != null && passwordBytes.Length > 0)
        {
            vpwd = new byte[blockSize * ((passwordBytes.Length + blockSize - 1) / blockSize)];
            for (k = 0; k != vpwd.Length; k++)
            {
                vpwd[k] = passwordBytes[k % passwordBytes.Length];
            }
        }
        else
        {
            vpwd = new byte[0];
        }

        byte[] seed = new byte[vsalt.Length + vpwd.Length];
        Buffer.BlockCopy(vsalt, 0, seed, 0, vsalt.Length);
        Buffer.BlockCopy(vpwd, 0, seed, vsalt.Length, vpwd.Length);
        int b64;
        byte[] block = new byte[blockSize];
        // Rounds needed to cover length, rounded up: 40 bytes with a 20-byte hash need 2 rounds,
        // and the second round copies the remaining 20 bytes.
        int n = (length + hashSize - 1) / hashSize;
        for (i = 1; i <= n; i++)
        {
            digest.TransformBlock(diversifier, 0, diversifier.Length, diversifier, 0);
            digest.TransformFinalBlock(seed, 0, seed.Length);
            hash = digest.Hash;
            digest.Initialize();
            // The first hash counts as one iteration, so an iteration count of 1 means no further
            // rehashing.
            for (j = 1; j != iterations; j++)
            {
                hash = digest.ComputeHash(hash, 0, hash.Length);
            }

            for (l = 0; l != block.Length; l++)
            {
                block[l] = hash[l % hash.Length];
            }

            // Each 64-byte chunk of seed gets the hash-filled block added to it, so the next round
            // hashes a different seed.
            for (b64 = 0; b64 < seed.Length / blockSize; b64++)
            {
                AddBlock(seed, b64 * blockSize, block);
            }

            // The last round copies only what is left of ret, which may be less than a whole hash.
            if (i == n)
            {
                Buffer.BlockCopy(hash, 0, ret, (i - 1) * hashSize, ret.Length - ((i - 1) * hashSize));
            }
            else
            {
                Buffer.BlockCopy(hash, 0, ret, (i - 1) * hashSize, hash.Length);
            }
        }

        return ret;
    }

    public byte[] DeriveFirstKey(int length)
    {
        return DeriveKey(firstDiversifier, length);
    }

    public byte[] DeriveSecondKey(int length)
    {
        return DeriveKey(secondDiversifier, length);
    }
}
