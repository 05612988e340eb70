/*
 * Checks that a base64 signature matches a byte buffer, using an RSA public key held as XML in the
 * string table. A different key entry is used once StartupState reports it is initialized, and the
 * data is verified with SHA-1.
 */
using System;

internal static class RsaSignatureVerifier
{
    public static bool VerifySignature(string licenseString, byte[] dataToSign)
    {
        // A null buffer selects a 2048 key size and any other buffer selects 1024. The size only
        // shapes the provider's initial key, because FromXmlString then imports the key.
        return VerifySignature(licenseString, dataToSign, (dataToSign == null) ? 2048 : 1024);
    }

    public static bool VerifySignature(string licenseString, byte[] dataToSign, int keyLen)
    {
        // The key is read before the initialization check, so the second entry replaces it only
        // when IsInitialized returns true at call time.
        string publicStr = StringTable.GetString2(-231295901);
        if (StartupState.IsInitialized())
        {
            publicStr = StringTable.GetString2(-231296155);
        }
        System.Security.Cryptography.RSACryptoServiceProvider RSAalg = new System.Security.Cryptography.RSACryptoServiceProvider(keyLen);
        RSAalg.FromXmlString(publicStr);

        // Convert.FromBase64String throws FormatException on malformed input, so a bad signature
        // string surfaces as an exception rather than a false result.
        byte[] ba = Convert.FromBase64String(licenseString);

        //Verify the signature with public key to ensure that it is signed by owner only
        bool bRes = RSAalg.VerifyData(dataToSign, new System.Security.Cryptography.SHA1CryptoServiceProvider(), ba);
        return bRes;
    }
}
