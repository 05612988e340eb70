/*
 * Unlocks AES-256 protected content by checking a password against stored 48-byte user and owner
 * hashes and, on a match, unwrapping the file key. PrepareOutput loads the encrypted keys and the
 * permissions block from header entries. WriteOutput then installs SHA-256 and calls
 * DeriveFileKey, which tries the owner path before the user path. Each path verifies a salted
 * hash, hashes again with a second salt to get an unwrapping key, then checks the decrypted
 * permissions block.
 */
#pragma warning disable
using System;
using System.Security.Cryptography;

internal class Aes256SecurityHandler : EncryptionConfigurator2 {
    protected override void WriteOutput(SecuritySettings settings) {
        // The hash algorithm must be set before DeriveFileKey, since every verification and key
        // step reads it through GetHashAlgorithm.
        SetHashAlgorithm(DigestAlgorithms.CreateHashAlgorithm(DraneZo.DigestHashAlgorithm.Sha256));
        string password = GetSecuritySettings().UserPassword();
        // Uses the encrypted keys and permissions stored by PrepareOutput; DeriveFileKey throws
        // InvalidPasswordException when neither the owner nor the user check accepts the password.
        SetEncryptionKey(DeriveFileKey(PdfUtility.ToByteArray(password, true), GetUserHash(), GetOwnerHash(), GetUserEncryptedKey(), GetOwnerEncryptedKey(), GetPermissions()));
    }

    protected override void PrepareOutput(SecuritySettings settings) {
        base.PrepareOutput(settings);
        // Only AESx256 is handled here; the base preparation runs first, and any other algorithm
        // stops with NotSupportedException before any header entry is read.
        if (settings.Algorithm() != DraneZo.CryptoAlgorithm.AESx256) {
            throw new System.NotSupportedException(StringDecoder2.GetString(1581121472));
        }

        string value = GetHeader().GetEntry(StringDecoder2.GetString(1581106465)).AsString().GetText();
        SetUserEncryptedKey(PdfUtility.ToByteArray(value));
        value = GetHeader().GetEntry(StringDecoder2.GetString(1580564738)).AsString().GetText();
        SetOwnerEncryptedKey(PdfUtility.ToByteArray(value));
        value = GetHeader().GetEntry(StringDecoder2.GetString(1581182821)).AsString().GetText();
        SetPermissions(PdfUtility.ToByteArray(value));
    }

    protected override bool TryTransform(byte[] data, out byte[] result) {
        result = null;
        // Normalises data to exactly 48 bytes. A 48-byte array needs no change and returns false;
        // otherwise PadTo zero-fills or truncates, so 32 bytes become 48 with 16 trailing zeros
        // and 60 bytes keep their first 48.
        if (data.Length == 48) {
            return false;
        }

        result = PadTo(data, 48);
        return true;
    }

    public override bool VerifyOwnerPassword(string password) {
        if (GetSecuritySettings().Algorithm() != DraneZo.CryptoAlgorithm.AESx256) {
            return base.VerifyOwnerPassword(password);
        }

        byte[] passwordBytes = PdfUtility.ToByteArray(password, true);
        // Passwords are capped at 127 bytes, the same limit DeriveFileKey applies, so verification
        // and key derivation see identical input.
        if (passwordBytes.Length > 127) {
            System.Array.Resize(ref passwordBytes, 127);
        }

        return VerifyOwnerHash(passwordBytes, GetUserHash(), GetOwnerHash());
    }

    public override bool VerifyEncodedPassword(string password) {
        if (GetSecuritySettings().Algorithm() != DraneZo.CryptoAlgorithm.AESx256) {
            return base.VerifyEncodedPassword(password);
        }

        byte[] passwordBytes = PdfUtility.ToByteArray(password, true);
        if (passwordBytes.Length > 127) {
            System.Array.Resize(ref passwordBytes, 127);
        }

        return VerifyUserHash(passwordBytes, GetUserHash());
    }

    protected virtual bool VerifyUserHash(byte[] password, byte[] userHash) {
        GetHashAlgorithm().Initialize();
        // Hashes the password followed by the 8-byte validation salt from bytes 32 to 39 of the
        // user hash; KeysMatch compares the digest with the stored hash under the current
        // revision.
        byte[] input = new byte[password.Length + 8];
        System.Array.Copy(password, 0, input, 0, password.Length);
        System.Array.Copy(GetValidationSalt(userHash), 0, input, password.Length, 8);
        input = GetHashAlgorithm().ComputeHash(input);
        return EncryptionHelper.KeysMatch(GetRevision(), userHash, input);
    }

    protected virtual bool VerifyOwnerHash(byte[] password, byte[] userHash, byte[] ownerHash) {
        GetHashAlgorithm().Initialize();
        // Owner input is the password, the owner hash's validation salt, then all 48 bytes of the
        // user hash, so the owner check depends on the user entry too; a 10-byte password gives a
        // 66-byte input.
        byte[] input = new byte[password.Length + 8 + 48];
        System.Array.Copy(password, 0, input, 0, password.Length);
        System.Array.Copy(GetValidationSalt(ownerHash), 0, input, password.Length, 8);
        System.Array.Copy(userHash, 0, input, password.Length + 8, 48);
        input = GetHashAlgorithm().ComputeHash(input);
        return EncryptionHelper.KeysMatch(GetRevision(), ownerHash, input);
    }

    private byte[] DeriveFileKey(byte[] password, byte[] userHash, byte[] ownerHash, byte[] userEncryptedKey, byte[] ownerEncryptedKey, byte[] permissions) {
        if (password == null) {
            password = System.Array.Empty<byte>();
        }

        if (password.Length > 127) {
            System.Array.Resize(ref password, 127);
        }

        byte[] fileKey;
        // The owner path runs first, and the user path runs only when the owner hash check fails.
        // A password that verifies but whose permissions block does not match throws
        // ConfigurationException instead of falling through.
        if (TryOwnerKey(password, userHash, ownerHash, ownerEncryptedKey, permissions, out fileKey)) {
            SetEncryptionKey(fileKey);
            return fileKey;
        }

        if (TryUserKey(password, userHash, userEncryptedKey, permissions, out fileKey)) {
            SetEncryptionKey(fileKey);
            return fileKey;
        }

        throw new DraneZo.InvalidPasswordException(StringDecoder2.GetString(1581106575));
    }

    protected virtual bool TryUserKey(byte[] password, byte[] userHash, byte[] userEncryptedKey, byte[] permissions, out byte[] fileKey) {
        fileKey = null;
        if (!VerifyUserHash(password, userHash)) {
            return false;
        }

        GetHashAlgorithm().Initialize();
        // Same layout as VerifyUserHash but with the key salt from bytes 40 to 47; the resulting
        // digest is the AES key that unwraps userEncryptedKey.
        byte[] intermediateKey = new byte[password.Length + 8];
        System.Array.Copy(password, 0, intermediateKey, 0, password.Length);
        System.Array.Copy(GetKeySalt(userHash), 0, intermediateKey, password.Length, 8);
        intermediateKey = GetHashAlgorithm().ComputeHash(intermediateKey);
        fileKey = AesEncryptionHelper.Decrypt(userEncryptedKey, (byte[])null, intermediateKey, false);
        ValidatePermissionBlock(permissions, fileKey);
        return true;
    }

    protected virtual bool TryOwnerKey(byte[] password, byte[] userHash, byte[] ownerHash, byte[] ownerEncryptedKey, byte[] permissions, out byte[] fileKey) {
        fileKey = null;
        if (!VerifyOwnerHash(password, userHash, ownerHash)) {
            return false;
        }

        GetHashAlgorithm().Initialize();
        byte[] intermediateKey = new byte[password.Length + 8 + 48];
        System.Array.Copy(password, 0, intermediateKey, 0, password.Length);
        System.Array.Copy(GetKeySalt(ownerHash), 0, intermediateKey, password.Length, 8);
        System.Array.Copy(userHash, 0, intermediateKey, password.Length + 8, 48);
        intermediateKey = GetHashAlgorithm().ComputeHash(intermediateKey);
        fileKey = AesEncryptionHelper.Decrypt(ownerEncryptedKey, (byte[])null, intermediateKey, false);
        ValidatePermissionBlock(permissions, fileKey);
        return true;
    }

    protected void ValidatePermissionBlock(byte[] permissions, byte[] fileKey) {
        byte[] decrypted = AesEncryptionHelper.Decrypt(permissions, (byte[])null, fileKey, false);
        // Bytes 9 to 11 of the decrypted block must hold three fixed marker values, which rejects
        // a key that decrypts to garbage.
        if (decrypted[9] != 97 || (decrypted[10] != 100 || decrypted[11] != 98)) {
            throw new ConfigurationException(StringDecoder2.GetString(1581106252));
        }

        // Bytes 0 to 3 must equal KeyLength in little-endian order; for a KeyLength of 256 that is
        // 0, 1, 0, 0.
        if (decrypted[0] != (GetSecuritySettings().KeyLength() & 255) || decrypted[1] != (GetSecuritySettings().KeyLength() >> 8 & 255) || decrypted[2] != (GetSecuritySettings().KeyLength() >> 16 & 255) || decrypted[3] != (GetSecuritySettings().KeyLength() >> 24 & 255)) {
            throw new ConfigurationException(StringDecoder2.GetString(1581106252));
        }
    }

    private byte[] PadTo(byte[] source, int length) {
        byte[] padded = new byte[length];
        // A null source yields an all-zero array of the requested length.
        if (source != null) {
            System.Array.Copy(source, padded, System.Math.Min(source.Length, length));
        }

        return padded;
    }

    protected byte[] GetValidationSalt(byte[] hash) {
        return ExtractSalt(hash, 32);
    }

    protected byte[] GetKeySalt(byte[] hash) {
        return ExtractSalt(hash, 40);
    }

    protected byte[] ExtractSalt(byte[] hash, int offset) {
        // Entries shorter than 48 bytes cannot hold both salts, so they are rejected; offsets 32
        // and 40 each read 8 bytes within that length.
        if (hash.Length < 48) {
            throw new ConfigurationException(StringDecoder2.GetString(1581106295));
        }

        byte[] salt = new byte[8];
        System.Array.Copy(hash, offset, salt, 0, 8);
        return salt;
    }
}
