/*
 * Decrypts a stored byte block with a symmetric cipher whose type, key and IV come from a string
 * mode and key-derivation inputs. The constructor only stores values. Decrypt asks CreateAlgorithm
 * for a configured cipher and runs the whole content through it.
 */
using DraneZo;
using System;
using System.Security.Cryptography;

internal sealed class AlgorithmDecryptor
{
    private string mode;

    private byte[] ownerData;

    private byte[] userData;

    private int iterationCount;

    private byte[] content;

    /// <summary>
    /// Arguments land in fields under other names: p_fileKey becomes the owner data, p_key the
    /// mode, p_bytes the user data and p_keyLength the iteration count.
    /// </summary>
    public AlgorithmDecryptor(byte[] p_fileKey, string p_key, byte[] p_bytes, int p_keyLength, byte[] p_content)
    {
        ownerData = p_fileKey;
        mode = p_key;
        userData = p_bytes;
        iterationCount = p_keyLength;
        content = p_content;
    }

    private SymmetricAlgorithm CreateAlgorithm()
    {
        string typeName = null;
        int num = 8;
        // num2 is fixed at 8, so the IV branch below always runs and the cipher always ends up in
        // CBC mode.
        int num2 = 8;
        KeyDerivation derivation = new KeyDerivation();
        derivation.SetOwnerData(ownerData);
        derivation.SetUserData(userData);
        derivation.SetIterationCount(iterationCount);
        if (mode == StringTable5.Lookup(-844352247))
        {
            derivation.SetHashAlgorithm(DigestHashAlgorithm.Sha1);
            typeName = StringTable5.Lookup(-844351775);
            num = 24;
        }
        else if (mode == StringTable5.Lookup(-844352213))
        {
            derivation.SetHashAlgorithm(DigestHashAlgorithm.Sha1);
            typeName = StringTable5.Lookup(-845059717);
            num = 5;
        }
        else if (IsLegacyMode(mode))
        {
            throw new Exception(string.Format(StringTable5.Lookup(-844351759), mode));
        }
        else
        {
            throw new NotSupportedException(StringTable5.Lookup(-844351844) + mode);
        }
        SymmetricAlgorithm symmetricAlgorithm = SymmetricAlgorithm.Create(typeName);
        // The key comes from DeriveUserKey with the 24 or 5 chosen above, and the IV from
        // DeriveOwnerKey with 8.
        symmetricAlgorithm.Key = derivation.DeriveUserKey(num);
        if (num2 > 0)
        {
            symmetricAlgorithm.IV = derivation.DeriveOwnerKey(num2);
            symmetricAlgorithm.Mode = CipherMode.CBC;
        }
        return symmetricAlgorithm;
    }

    private static bool IsLegacyMode(string value)
    {
        string[] legacyModes = new string[]
        {
            StringTable5.Lookup(-844352051),
            StringTable5.Lookup(-844352017),
            StringTable5.Lookup(-844352127),
            StringTable5.Lookup(-844352093),
            StringTable5.Lookup(-844351931),
            StringTable5.Lookup(-844351910),
            StringTable5.Lookup(-844351873),
            StringTable5.Lookup(-844351980),
            StringTable5.Lookup(-844351959),
            StringTable5.Lookup(-844351795)
        };
        return Array.IndexOf(legacyModes, value) >= 0;
    }

    public byte[] Decrypt()
    {
        // A fresh cipher is built on each call, and all of content goes through
        // TransformFinalBlock at once.
        return CreateAlgorithm().CreateDecryptor().TransformFinalBlock(content, 0, content.Length);
    }
}
