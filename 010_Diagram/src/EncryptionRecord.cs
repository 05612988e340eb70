/*
 * Builds a document's security record at construction. The options entry picks a key size and
 * revision. Then an owner hash, a file key and a user hash are derived in that order, each from
 * the one before. Write emits the hashes, permission word and revision. DeriveBlockKey turns the
 * file key plus an object and generation number into a per-object key. The shared cipher is
 * re-keyed with poq before every pop call.
 */
using System;

internal sealed class EncryptionRecord : SectionNode
{
    /// <summary>
    /// Scratch buffer reused by each DeriveBlockKey call, which overwrites all five bytes before
    /// hashing.
    /// </summary>
    private readonly byte[] objectKeyBuffer;
    private readonly bfq cipher;
    /// <summary>
    /// Key size in bits, 40 or 128 after SetAlgorithm; keys are keyLength / 8 bytes, so 5 or 16.
    /// </summary>
    private int keyLength;
    private int revision;
    private readonly int permissions;
    private byte[] ownerHash;
    private byte[] encryptionKey;
    private byte[] userHash;


    public EncryptionRecord(BlockContext context, byte[] documentId)
        : base(context)
    {
        objectKeyBuffer = new byte[5];
        cipher = new bfq();
        var entry = context.sxj().rsd();
        SetAlgorithm(entry.Owner());
        var h = entry.Index(); //flags
        // For revision 3 or 4, -3904 (0xFFFFF0C0) forces bits 6, 7 and 12 to 31 on; otherwise -64
        // (0xFFFFFFC0) forces bits 6 to 31 on. Example: flags 4 with revision 3 give 0xFFFFF0C4,
        // which the next line keeps as -3900.
        h |= revision == 3 || revision == 4 ? -3904 : -64;
        h &= ~0x03; // the last 2 bits of flags must be 0
        permissions = h;
        byte[] userPassword, ownerPassword;
        // Without a name, GetEmptyBytes supplies the user password; PadPassword turns an empty
        // array into the plain 32-byte padding.
        userPassword = DataConversionHelper.HasContent(entry.Name()) ? System.Text.Encoding.UTF8.GetBytes(entry.Name()) : DataConversionHelper.GetEmptyBytes();
        // With no owner password given, random bytes take its place.
        ownerPassword = DataConversionHelper.HasContent(entry.Description()) ? System.Text.Encoding.UTF8.GetBytes(entry.Description()) : new byte[32];
        if (!DataConversionHelper.HasContent(entry.Description()))
        {
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(ownerPassword);
            }
        }
        // The order is required: the file key hashes ownerHash, and the user hash is enciphered
        // with the file key.
        ComputeOwnerHash(userPassword, ownerPassword);
        ComputeEncryptionKey(documentId, userPassword);
        ComputeUserHash(documentId);
    }

    private static readonly byte[] PasswordPadding =
    {
                0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E,
                0x56, 0xFF, 0xFA, 0x01, 0x08, 0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68,
                0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
            };
    private static readonly byte[] AesSalt = { 0x73, 0x41, 0x6C, 0x54 };

    /// <summary>
    /// Registers this record, then writes the entries between mow and mox: both hashes as hex
    /// through one format string, the permission word, the revision and revision-specific values.
    /// Any revision other than 2 or 3 throws InvalidOperationException.
    /// </summary>
    public override void Write(StringTableWriter w)
    {
        w.AddEntry(this);
        w.mow();

        w.mos(StringTable.GetString2(-231355064));

        w.mov(
            StringTable.GetString2(-231355056),
            string.Format(
                StringTable.GetString2(-231355095),
                DataConversionHelper.BytesToHexString(ownerHash)));
        w.mov(StringTable.GetString2(-231355075),
              string.Format(
                  StringTable.GetString2(-231355095),
                  DataConversionHelper.BytesToHexString(userHash)));

        w.mos(StringTable.GetString2(-231352631), permissions);

        w.mos(StringTable.GetString2(-231355082), revision);

        switch (revision)
        {
            case 2:
                w.mos(StringTable.GetString2(-231352890), 0x00000001);
                break;
            case 3:
                w.mos(StringTable.GetString2(-231352890), 0x00000002);
                w.mos(StringTable.GetString2(-231354620), 0x00000080);
                break;
            default:
                throw new InvalidOperationException(StringTable.GetString2(-231355121));
        }
        w.mox();
        w.WriteEnd();
    }

    /// <summary>
    /// Hashes the file key with the low three bytes of the object number and the low two of the
    /// generation, little-endian. Example: object 0x012345, generation 1 gives 45 23 01 01 00.
    /// </summary>
    public ByteEncoder DeriveBlockKey(int objectNumber, int generation)
    {
        objectKeyBuffer[0] = (byte)(objectNumber);
        objectKeyBuffer[1] = (byte)(objectNumber >> 8);
        objectKeyBuffer[2] = (byte)(objectNumber >> 16);
        objectKeyBuffer[3] = (byte)(generation);
        objectKeyBuffer[4] = (byte)(generation >> 8);
        var f = new Md5Hasher();
        f.Update(encryptionKey, encryptionKey.Length);
        f.Update(objectKeyBuffer, objectKeyBuffer.Length);
        if (revision == 4)
            f.Update(AesSalt, objectKeyBuffer.Length);
        f.Finish();

        byte[] tmpBuf = f.GetDigest();
        // File key length plus 5, capped at 16: a 5-byte key gives 10 bytes, a 16-byte key gives
        // 21, cut to 16.
        var len = encryptionKey.Length + 5 >16 ?16: encryptionKey.Length + 5;
        return new ByteEncoder(tmpBuf, len);
    }

    private void SetAlgorithm(EncryptionAlgorithm algorithm)
    {
        switch (algorithm)
        {
            case EncryptionAlgorithm.RC4x40:
                keyLength = 40;
                revision = 2;
                return;
            case EncryptionAlgorithm.RC4x128:
                keyLength = 128;
                revision = 3;
                return;
        }
        throw new ArgumentException(StringTable.GetString2(-231354901));
    }

    private void ComputeOwnerHash(byte[] userPassword, byte[] ownerPassword)
    {
        ownerHash = new byte[32];
        byte[] key;

        var paddedOwner = PadPassword(ownerPassword);
        if (ownerPassword == null || ownerPassword.Length == 0)
        {
            paddedOwner = PadPassword(userPassword);
        }

        var digest = Md5Hasher.ComputeHash(paddedOwner);
        var paddedUser = PadPassword(userPassword);

        // For revisions 3 and 4 the digest is rehashed 50 times over its first key.Length bytes.
        // Then the padded user password is enciphered 20 times, each pass keyed with the digest
        // XORed by the pass number, so pass 3 uses digest[h] ^ 3.
        if (revision == 3 || revision == 4)
        {
            key = new byte[keyLength / 8];
            for (int round = 0; round < 50; round++)
            {
                Array.Copy(Md5Hasher.ComputeHash(digest, key.Length), 0, digest, 0, key.Length);
            }
            Array.Copy(paddedUser, 0, ownerHash, 0, 32);
            for (int pass = 0; pass < 20; pass++)
            {
                for (int h = 0; h < key.Length; h++)
                {
                    key[h] = (byte)(digest[h] ^ pass);
                }
                cipher.poq(key);
                cipher.pop(ownerHash);
            }
            return;
        }
        cipher.poq(digest, 0, 5);
        cipher.pop(paddedUser, ownerHash);
    }

    /// <summary>
    /// Hashes the padded user password, ownerHash, the permission word as four little-endian bytes
    /// and the document id when not null. It keeps the first keyLength / 8 bytes. Example: -3900
    /// hashes as C4 F0 FF FF.
    /// </summary>
    private void ComputeEncryptionKey(byte[] documentId, byte[] userPassword)
    {
        encryptionKey = new byte[keyLength / 8];
        var i = new Md5Hasher();
        var tmpHashBuf = PadPassword(userPassword);//the password buf

        i.Update(tmpHashBuf, tmpHashBuf.Length);
        i.Update(ownerHash, ownerHash.Length);

        var v = new byte[4];
        v[0] = (byte)permissions;
        v[1] = (byte)(permissions >> 8);
        v[2] = (byte)(permissions >> 16);
        v[3] = (byte)(permissions >> 24);

        i.Update(v, 4);
        if (documentId != null)
        {
            i.Update(documentId, documentId.Length);
        }

        i.Finish();
        var digest = i.GetDigest();
        var key = new byte[encryptionKey.Length];
        Array.Copy(digest, 0, key, 0, encryptionKey.Length);
        if (revision == 3 || revision == 4)
        {
            for (int h = 0; h < 50; h++)
            {
                Array.Copy(Md5Hasher.ComputeHash(key), 0, key, 0, encryptionKey.Length);
            }
        }
        Array.Copy(key, 0, encryptionKey, 0, encryptionKey.Length);
    }

    private void ComputeUserHash(byte[] documentId)
    {
        userHash = new byte[32];

        if (revision == 3 || revision == 4)
        {
            // Here documentId must not be null, since its Length is read directly, while
            // ComputeEncryptionKey skips a null id.
            var i = new Md5Hasher();
            i.Update(PasswordPadding, PasswordPadding.Length);
            i.Update(documentId, documentId.Length);
            i.Finish();

            int j, pass;

            byte[] digest = i.GetDigest();
            Array.Copy(digest, 0, userHash, 0, 16);
            for (j = 16; j < 32; j++)
            {
                userHash[j] = 0;
            }
            for (pass = 0; pass < 20; pass++)
            {
                // The digest array is reused as key buffer; only bytes 0 to 15 of userHash are
                // enciphered, so 16 to 31 stay zero.
                for (int h = 0; h < encryptionKey.Length; h++)
                {
                    digest[h] = (byte)(encryptionKey[h] ^ pass);
                }
                cipher.poq(digest, 0, encryptionKey.Length);
                cipher.pop(userHash, 0, 16);
            }
            return;
        }
        cipher.poq(encryptionKey);
        cipher.pop(PasswordPadding, userHash);
    }

    /// <summary>
    /// Returns a new 32-byte buffer. Example: a 5-byte password fills bytes 0 to 4, and padding
    /// bytes 0 to 26 fill 5 to 31. Longer passwords are cut to 32, and null or empty gives the
    /// padding alone.
    /// </summary>
    private static byte[] PadPassword(byte[] e)
    {
        byte[] buffer = new byte[32];
        if (e == null || e.Length == 0)
        {
            Array.Copy(PasswordPadding, 0, buffer, 0, 32);
            return buffer;
        }
        Array.Copy(e, 0, buffer, 0, Math.Min(e.Length, 32));
        if (e.Length < 32)
        {
            Array.Copy(PasswordPadding, 0, buffer, e.Length, 32 - e.Length);
        }
        return buffer;
    }
}
