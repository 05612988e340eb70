/*
 * Creates a linked pair of public and private key objects from fresh random bytes. SetScope must
 * run first, because Scope and NextBytes read the random source and version that it stores. Scope
 * gets cipher parameters from the version and draws three block-sized random values: one buffer
 * for a CipherWorkspace, three separate draws otherwise. It then initializes the cipher with the
 * third value and derives a root hash from the cipher, the first value and that same third value.
 */
using System;

internal sealed class CipherFactory6 : IScopeHolder
{
    private RandomSource3 random;
    private FileFormatVersion version;

    public CipherFactory6()
    {
    }

    /// <summary>
    /// The cast of scope through object to ItemWrapper throws InvalidCastException if the scope is
    /// not an ItemWrapper.
    /// </summary>
    public void SetScope(RecordBase3 scope)
    {
        this.random = scope.GetRandomSource();
        this.version = ((ItemWrapper)(object)scope).GetValue();
    }

    public OperandPair Scope()
    {
        BlockCipherParams cipher = version.GetDescriptorType();
        byte[] verifier;
        BytePair2 pair;

        if ((object)cipher is BlockCipherParams.CipherWorkspace)
        {
            // One draw of three blocks is cut into consecutive slices: with a 16-byte block, bytes
            // 0–15 become the salt, 16–31 the second value and 32–47 the verifier.
            byte[] buffer = this.NextBytes(cipher.BlockSize * 3);
            byte[] saltValue = new byte[cipher.BlockSize], valData = new byte[cipher.BlockSize];
            verifier = new byte[cipher.BlockSize];
            Array.Copy(buffer, 0, saltValue, 0, cipher.BlockSize);
            Array.Copy(buffer, cipher.BlockSize, valData, 0, cipher.BlockSize);
            Array.Copy(buffer, cipher.BlockSize * 2, verifier, 0, cipher.BlockSize);

            pair = new BytePair2(saltValue, valData);
        }
        else
        {
            pair = new BytePair2(this.NextBytes(cipher.BlockSize), this.NextBytes(cipher.BlockSize));
            verifier = this.NextBytes(cipher.BlockSize);
        }

        cipher.Initialize(verifier);
        ByteArrayPair key = new ByteArrayPair(verifier, new MerkleTreeBuilder2(cipher, pair.FirstBytes, verifier).RootHash);
        return new OperandPair(new PublicPoint(version, key), new EncryptionKeySet(version, pair, key));
    }

    private byte[] NextBytes(int num)
    {
        return RandomSource3.FillBytes(random, num);
    }
}
