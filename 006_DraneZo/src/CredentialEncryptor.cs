/*
 * Sets up password encryption for revision 6. It derives a 48-byte hash and an encrypted copy of
 * the file key for the user password and for the owner password, then stores both encrypted keys
 * and a permissions block in the given dictionary. The user hash must be computed first, because
 * the owner hash and the owner key both take it as extra input. Each hash gets a fresh random
 * validation salt, and each key gets a fresh random key salt, so running this twice on the same
 * passwords gives different output.
 */
using System;
using System.Security.Cryptography;

internal sealed class CredentialEncryptor : PasswordEncryptor
{
    protected override int GetRevision()
    {
        return 6;
    }

    protected override void ComputeKeys(string userPassword, string ownerPassword, INamedValueMap dictionary)
    {
        // Passwords are cut to 127 characters before encoding; a 200-character password keeps only
        // its first 127. The encoded user password is then cut to 127 bytes, as the reader does.
        if (userPassword.Length > 127)
        {
            userPassword = userPassword.Substring(0, 127);
        }
        byte[] userBytes = PdfUtility.ToByteArray(userPassword, true);
        if (userBytes.Length > 127)
        {
            Array.Resize(ref userBytes, 127);
        }

        // This one generator supplies both key salts. The hash methods create their own generator
        // for their validation salts.
        RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
        byte[] userKeySalt = new byte[8];
        random.GetBytes(userKeySalt);
        // The user hash is computed before any owner step because both owner computations read
        // this.userHash.
        this.userHash = this.ComputeUserHash(userBytes, userKeySalt);
        this.userEncryptionKey = this.ComputeUserEncryptionKey(userBytes, userKeySalt);
        dictionary.SetChild(StringDecoder2.GetString(1581106465), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(this.userEncryptionKey), Encoding2.GetDefault()));

        // Only characters are cut here. ComputeOwnerHash later limits its copy of the encoded
        // bytes to 127.
        if (ownerPassword.Length > 127)
        {
            ownerPassword = ownerPassword.Substring(0, 127);
        }

        byte[] ownerKeySalt = new byte[8];
        random.GetBytes(ownerKeySalt);
        this.ownerHash = this.ComputeOwnerHash(PdfUtility.ToByteArray(ownerPassword, true), ownerKeySalt);
        // Passing the user hash ties the owner key to the current user hash. A new user hash
        // changes the owner key too.
        this.ownerEncryptionKey = this.ComputeOwnerEncryptionKey(PdfUtility.ToByteArray(ownerPassword, true), ownerKeySalt, this.userHash);
        dictionary.SetChild(StringDecoder2.GetString(1580564738), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(this.ownerEncryptionKey), Encoding2.GetDefault()));

        byte[] permissions = this.BuildPermissions();
        dictionary.SetChild(StringDecoder2.GetString(1581182821), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(permissions), Encoding2.GetDefault()));
    }

    /// <summary>
    /// Derives an intermediate key from the password and key salt, with no extra data, and uses it
    /// to encrypt the file key. The result is the user's encrypted key.
    /// </summary>
    private byte[] ComputeUserEncryptionKey(byte[] password, byte[] keySalt)
    {
        byte[] intermediateKey = EncryptionHelper.DeriveFileKey(password, keySalt, Array.Empty<byte>(), this.hashAlgorithm);
        return AesEncryptionHelper.Encrypt(this.fileKey, null, intermediateKey, false);
    }

    /// <summary>
    /// Builds a 48-byte value: bytes 0–31 are derived from the password and a new validation salt,
    /// bytes 32–39 are that validation salt, and bytes 40–47 are the key salt.
    /// </summary>
    private byte[] ComputeUserHash(byte[] password, byte[] keySalt)
    {
        byte[] result = new byte[48];
        byte[] validationSalt = new byte[8];
        new RNGCryptoServiceProvider().GetBytes(validationSalt);
        if (password.Length > 127)
        {
            Array.Resize(ref password, 127);
        }

        // Only the first 32 bytes of the derived key are kept, so the derivation must return at
        // least 32 bytes.
        Array.Copy(EncryptionHelper.DeriveFileKey(password, validationSalt, Array.Empty<byte>(), this.hashAlgorithm), result, 32);
        Array.Copy(validationSalt, 0, result, 32, 8);
        Array.Copy(keySalt, 0, result, 40, 8);
        return result;
    }

    private byte[] ComputeOwnerHash(byte[] password, byte[] keySalt)
    {
        byte[] result = new byte[48];
        byte[] validationSalt = new byte[8];
        new RNGCryptoServiceProvider().GetBytes(validationSalt);
        if (password.Length > 127)
        {
            Array.Resize(ref password, 127);
        }

        // Unlike the user hash, the derivation here also uses the 48-byte user hash as extra
        // input.
        Array.Copy(EncryptionHelper.DeriveFileKey(password, validationSalt, this.userHash, this.hashAlgorithm), result, 32);
        Array.Copy(validationSalt, 0, result, 32, 8);
        Array.Copy(keySalt, 0, result, 40, 8);
        return result;
    }

    /// <summary>
    /// Same as the user key, except that the user hash is passed as extra input to the derivation.
    /// </summary>
    private byte[] ComputeOwnerEncryptionKey(byte[] password, byte[] keySalt, byte[] userHashValue)
    {
        byte[] intermediateKey = EncryptionHelper.DeriveFileKey(password, keySalt, userHashValue, this.hashAlgorithm);
        return AesEncryptionHelper.Encrypt(this.fileKey, null, intermediateKey, false);
    }
}
