/// <summary>
/// Verifies passwords and unwraps the file key with a salted hash. VerifyKey and CheckKey hash the
/// password with an 8-byte salt taken through cxvr from the user or owner key, then compare the
/// result against that key using evlx. Each unwrap method runs the matching check first. It then
/// hashes again with a second 8-byte salt taken through cxvs, and uses the hash as the AES key that
/// decrypts the encrypted file key before cxvp is applied to the permissions. Every derivation
/// calls Initialize on btmt() first, so state left from an earlier hash cannot change the result.
/// </summary>
internal sealed class KeyWrapper : AssetHandler
{
    protected override bool VerifyKey(byte[] password, byte[] userKey)
    {
        btmt().Initialize();
        byte[] salt = new byte[8];
        // Only the first eight bytes returned by cxvr are used as the salt.
        System.Array.Copy(cxvr(userKey), salt, salt.Length);
        byte[] hash = CryptoAlgorithmMapper.evmc(password, salt, new byte[0], btmt());
        bool valid = CryptoAlgorithmMapper.evlx(btmv(), userKey, hash);
        return valid;
    }

    protected override bool TryUnwrapKey(byte[] password, byte[] userKey, byte[] encryptedKey, byte[] permissions, out byte[] fileKey)
    {
        fileKey = null;
        if (!VerifyKey(password, userKey))
        {
            return false;
        }
        btmt().Initialize();
        byte[] salt = new byte[8];
        System.Array.Copy(cxvs(userKey), salt, salt.Length);
        // The user path passes an empty array where the owner path passes the whole user key as
        // extra hash input.
        byte[] extra = new byte[0];
        byte[] intermediateKey = CryptoAlgorithmMapper.evmc(password, salt, extra, btmt());
        // The file key stays null when the password check fails, and the method returns false
        // without decrypting.
        fileKey = AesCbcHelper.DecryptWithMode(encryptedKey, null, intermediateKey, false);
        cxvp(permissions, fileKey);
        return true;
    }

    protected override bool TryUnwrapWithIv(byte[] password, byte[] userKey, byte[] ownerKey, byte[] encryptedKey, byte[] permissions, out byte[] fileKey)
    {
        fileKey = null;
        if (!CheckKey(password, userKey, ownerKey))
        {
            return false;
        }
        btmt().Initialize();
        byte[] salt = new byte[8];
        System.Array.Copy(cxvs(ownerKey), salt, salt.Length);
        // The owner-side derivation mixes the full user key into the hash, so the same password
        // and owner key give a different intermediate key for a different user key.
        byte[] intermediateKey = CryptoAlgorithmMapper.evmc(password, salt, userKey, btmt());
        fileKey = AesCbcHelper.DecryptWithMode(encryptedKey, null, intermediateKey, false);
        cxvp(permissions, fileKey);
        return true;
    }

    protected override bool CheckKey(byte[] password, byte[] userKey, byte[] ownerKey)
    {
        btmt().Initialize();
        byte[] salt = new byte[8];
        System.Array.Copy(cxvr(ownerKey), salt, salt.Length);
        byte[] hash = CryptoAlgorithmMapper.evmc(password, salt, userKey, btmt());
        bool valid = CryptoAlgorithmMapper.evlx(btmv(), ownerKey, hash);
        return valid;
    }
}
