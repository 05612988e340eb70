/*
 * Specializes a standard security handler in two ways: it picks an RC4 algorithm from the key
 * length in the encryption dictionary, and it recovers a key through a chain of RC4 passes keyed
 * from one hash.
 */
using System;

internal class ScriptHandler : StandardSecurityHandler
{
    protected override void SetDefaultAlgorithm(EncryptionSettings security)
    {
        int length = 40;
        // Without this entry the length stays at 40; with it, the entry must be a dictionary, and
        // its crypt filter supplies the length.
        if (GetEncryptionDictionary().ContainsKey(StringTable5.Lookup(-844915297)))
        {
            PdfObject docPrivilege = GetEncryptionDictionary().GetObject(StringTable5.Lookup(-844915297));
            if (!docPrivilege.IsDictionary())
            {
                throw new InvalidOperationException(
                    StringTable5.Lookup(-844349640));
            }

            length = docPrivilege.GetCryptFilter().GetLength();
        }

        switch (length)
        {
            case 40:
                GetSettings().SetAlgorithm(DraneZo.CryptoAlgorithm.RC4x40);
                return;

            case 128:
                GetSettings().SetAlgorithm(DraneZo.CryptoAlgorithm.RC4x128);
                return;

            // Any other length, such as 56, keeps RC4x128 but records the actual length through
            // SetLength.
            default:
                GetSettings().SetAlgorithm(DraneZo.CryptoAlgorithm.RC4x128);
                SetLength(length);
                return;
        }
    }

    protected override byte[] ComputeEncryptionKey(byte[] input, int nPassFlag, byte mode, byte[] userpassword)
    {
        byte[] temp = CryptoAlgorithmMapper.ComputeHash(input, nPassFlag, mode, GetRevision());
        // The passes use round keys 19 down to 1 and end with the plain hash, and each pass
        // decrypts the previous result.
        byte[] k = Rc4Cipher.Decrypt(userpassword, CryptoAlgorithmMapper.DeriveRoundKey(temp, 19));
        for (byte i = 18; i > 0; i--)
            k = Rc4Cipher.Decrypt(k, CryptoAlgorithmMapper.DeriveRoundKey(temp, i));
        k = Rc4Cipher.Decrypt(k, temp);
        return k;
    }
}
