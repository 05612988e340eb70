/*
 * Builds the RC4 security data for an encrypted PDF. The constructor derives an owner key, a file
 * encryption key and a user key using MD5 hashing and the cipher, and Render writes them as one
 * record with the permission and revision values. The three derivations must run in constructor
 * order, because the encryption key hashes ownerKey and the user key is built from encryptionKey.
 * CreateObjectKey then derives a key for each object from encryptionKey and the object and
 * generation numbers.
 */
using System;

internal sealed class RC4SecurityHandler : TableEntry
{
    public RC4SecurityHandler(Context5 context, byte[] documentId)
        : base(context)
    {
        byte[] suffix = new byte[5];
        keySuffix = suffix;
        cipher = new Rc4Cipher2();
        PdfEncryptionSettings settings = context.glmw().ayoi();
        SetAlgorithm(settings.GetAlgorithm());
        permissions = settings.GetKeyLength();
        // Revision 3 ORs in -3904 (0xFFFFF0C0) and other revisions OR in -64 (0xFFFFFFC0). Then &
        // ~3 clears the two lowest bits.
        permissions = (permissions | ((revision != 3) ? (revision == 4 ? -3904 : -64) : -3904)) & ~3;
        // When StreamCopier.beqi rejects the owner password, DefaultPadding.eifz is used instead.
        // A rejected user password falls back to documentId.
        byte[] ownerPassword = StreamCopier.beqi(settings.GetOwnerPassword()) ? System.Text.Encoding.UTF8.GetBytes(settings.GetOwnerPassword()) : DefaultPadding.eifz;
        byte[] userPassword = StreamCopier.beqi(settings.GetUserPassword()) ? System.Text.Encoding.UTF8.GetBytes(settings.GetUserPassword()) : documentId;
        ComputeOwnerKey(ownerPassword, userPassword);
        ComputeEncryptionKey(documentId, ownerPassword);
        ComputeUserKey(documentId);
    }

    public override void Render(BinaryRecordWriter writer)
    {
        writer.WriteEntry(this);
        writer.ekvd();
        writer.ekuz(StringTable5.Lookup(-845089432));
        writer.ekvf(StringTable5.Lookup(-845089536), string.Format(StringTable5.Lookup(-845089513), StreamCopier.berd(ownerKey)));
        writer.ekvf(StringTable5.Lookup(-845089509), string.Format(StringTable5.Lookup(-845089513), StreamCopier.berd(userKey)));
        writer.ekvf(StringTable5.Lookup(-845089502), permissions);
        writer.ekvf(StringTable5.Lookup(-845089495), revision);
        // Only revisions 2 and 3 can be written. Revision 2 records 1, revision 3 records 2 plus a
        // 0x80 length, and any other revision throws.
        switch (revision)
        {
            case 2:
                writer.ekvf(StringTable5.Lookup(-845089488), 1);
                break;

            case 3:
                writer.ekvf(StringTable5.Lookup(-845089488), 2);
                writer.ekvf(StringTable5.Lookup(-845089337), 0x80);
                break;

            default:
                throw new InvalidOperationException(StringTable5.Lookup(-845089335));
        }
        writer.ekve();
        writer.WriteEnd();
    }

    public ObjectKey CreateObjectKey(int objectNumber, int generation)
    {
        // Uses the low three bytes of objectNumber and the low two bytes of generation, least
        // significant first. Object 0x010203 with generation 4 gives 03 02 01 04 00.
        keySuffix[0] = (byte) objectNumber;
        keySuffix[1] = (byte) (objectNumber >> 8);
        keySuffix[2] = (byte) (objectNumber >> 0x10);
        keySuffix[3] = (byte) generation;
        keySuffix[4] = (byte) (generation >> 8);
        HashBuilder hash = new HashBuilder();
        hash.fbzg(encryptionKey, encryptionKey.Length);
        hash.fbzg(keySuffix, keySuffix.Length);
        if (revision == 4)
        {
            hash.fbzg(keySalt, keySuffix.Length);
        }
        hash.fbzh();
        byte[] digest = hash.fbzk();
        // The key length is encryptionKey.Length + 5, capped at 16. A 40-bit key gives 10 bytes,
        // and a 128-bit key gives 21, which is cut to 16.
        int length = encryptionKey.Length + 5;
        length = (length > 0x10) ? 0x10 : length;
        return new ObjectKey(digest, length);
    }

    private void SetAlgorithm(Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore algorithm)
    {
        switch (algorithm)
        {
            case Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore.RC4_40:
                revision = 2;
                keyBits = 40;
                break;
            case Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore.RC4_128:
                revision = 3;
                keyBits = 0x80;
                break;
            default:
                throw new ArgumentException(StringTable5.Lookup(-845089291));
        }
    }

    private void ComputeOwnerKey(byte[] ownerPassword, byte[] userPassword)
    {
        ownerKey = new byte[0x20];
        byte[] roundKey;
        int index;
        byte[] rgbKey;
        int round;
        int iteration;
        // The hashed key comes from the padded user password, or from the padded owner password
        // when the user password is null or empty.
        byte[] keySource = PadPassword(userPassword);
        if ((userPassword == null) || (userPassword.Length == 0))
        {
            keySource = PadPassword(ownerPassword);
        }
        using (System.Security.Cryptography.MD5 keyMd5 = System.Security.Cryptography.MD5.Create())
            rgbKey = keyMd5.ComputeHash(keySource);
        byte[] padded = PadPassword(ownerPassword);
        if ((revision == 3) || (revision == 4))
        {
            roundKey = new byte[keyBits / 8];
            System.Security.Cryptography.MD5 md = System.Security.Cryptography.MD5.Create();
            // Revision 3 rehashes the first keyBits/8 bytes 50 times. It then runs the padded
            // owner password through 20 cipher rounds, each keyed with rgbKey XORed with the round
            // number.
            for (iteration = 0; iteration < 50; iteration++)
            {
                Array.Copy(md.ComputeHash(rgbKey, 0, roundKey.Length), 0, rgbKey, 0, roundKey.Length);
            }
            Array.Copy(padded, ownerKey, 0x20);
            for (round = 0; round < 20; round++)
            {
                for (index = 0; index < roundKey.Length; index++)
                {
                    roundKey[index] = (byte) (rgbKey[index] ^ round);
                }
                cipher.dvzg(roundKey);
                cipher.dvzf(ownerKey);
            }
        }
        else
        {
            // Revision 2 passes only the first 5 digest bytes to cipher.dvzg.
            cipher.dvzg(rgbKey, 0, 5);
            cipher.dvzf(padded, ownerKey);
        }
    }

    private void ComputeEncryptionKey(byte[] documentId, byte[] password)
    {
        encryptionKey = new byte[keyBits / 8];
        HashBuilder hash = new HashBuilder();
        byte[] padded = PadPassword(password);
        hash.fbzg(padded, padded.Length);
        hash.fbzg(ownerKey, ownerKey.Length);
        int flags = permissions;
        byte[] flagBytes = new byte[4];
        // The permissions enter the hash as four bytes, least significant first.
        flagBytes[0] = (byte)flags;
        flagBytes[1] = (byte)(flags >> 8);
        flagBytes[2] = (byte)(flags >> 16);
        flagBytes[3] = (byte)(flags >> 24);
        hash.fbzg(flagBytes, 4);
        if (documentId != null)
        {
            hash.fbzg(documentId, documentId.Length);
        }
        hash.fbzh();
        byte[] digest = hash.fbzk();
        byte[] key = new byte[encryptionKey.Length];
        // The digest is cut to keyBits/8 bytes, which is 5 for 40-bit and 16 for 128-bit. Revision
        // 3 then rehashes that slice 50 times.
        Array.Copy(digest, 0, key, 0, encryptionKey.Length);
        if ((revision == 3) || (revision == 4))
        {
            System.Security.Cryptography.MD5 md = System.Security.Cryptography.MD5.Create();
            for (int i = 0; i < 50; i++)
            {
                Array.Copy(md.ComputeHash(key), 0, key, 0, encryptionKey.Length);
            }
        }
        Array.Copy(key, encryptionKey, encryptionKey.Length);
    }

    private void ComputeUserKey(byte[] documentId)
    {
        userKey = new byte[0x20];
        if ((revision == 3) || (revision == 4))
        {
            int index;

            HashBuilder hash = new HashBuilder();
            hash.fbzg(padding, padding.Length);
            // documentId must not be null here, because its Length is read directly.
            hash.fbzg(documentId, documentId.Length);
            hash.fbzh();
            byte[] buffer = hash.fbzk();
            // Only the first 16 bytes hold the hash. Bytes 16 to 31 are zeroed and are left out of
            // the 20 cipher rounds that follow.
            Array.Copy(buffer, userKey, 0x10);
            for (index = 0x10; index < 0x20; index++)
            {
                userKey[index] = 0;
            }
            for (int i = 0; i < 20; i++)
            {
                for (index = 0; index < encryptionKey.Length; index++)
                {
                    // Each round XORs the key with the round index, 0 to 19, into the start of
                    // buffer and passes that to cipher.dvzg.
                    buffer[index] = (byte) (encryptionKey[index] ^ i);
                }
                cipher.dvzg(buffer, 0, encryptionKey.Length);
                cipher.dvzf(userKey, 0, 0x10);
            }
        }
        else
        {
            cipher.dvzg(encryptionKey);
            cipher.dvzf(padding, userKey);
        }
    }

    private static byte[] PadPassword(byte[] password)
    {
        byte[] buffer = new byte[0x20];
        // Always returns 32 bytes. Null or empty input gives the whole padding table, longer
        // passwords are cut to 32 bytes, and a 10-byte password is followed by 22 padding bytes.
        if ((password == null) || (password.Length == 0))
        {
            Array.Copy(padding, buffer, 0x20);
            return buffer;
        }
        Array.Copy(password, buffer, Math.Min(password.Length, 0x20));
        if (password.Length < 0x20)
        {
            Array.Copy(padding, 0, buffer, password.Length, 0x20 - password.Length);
        }
        return buffer;
    }

    private readonly byte[] keySuffix;
    private readonly Rc4Cipher2 cipher;
    private int keyBits;
    private int revision;
    private readonly int permissions;
    private byte[] ownerKey;
    private byte[] encryptionKey;
    private byte[] userKey;
    private static readonly byte[] padding;
    private static readonly byte[] keySalt;
}
