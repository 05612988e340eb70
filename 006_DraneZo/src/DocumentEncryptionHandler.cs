/*
 * The constructor reads the host's encryption options, sets the key length and revision, and
 * builds P. It then derives O, then the file key, then U, sharing one RC4 cipher and these fields.
 * Render writes those values, and ComputeObjectKey later turns the stored file key into a
 * per-object key for each object's StreamEncoder.
 */
using System;
using System.Text;

/// <summary>
/// The standard security handler for documents encrypted with the RC4 algorithm. It derives the keys and writes the
/// encryption dictionary. Read more about various encryptions in the PDF specification 7.6.2.
/// </summary>
internal sealed class DocumentEncryptionHandler : ItemBase
{
    /// <summary>
    /// PaddingBytes fills short or empty passwords up to 32 bytes and also serves as the plaintext
    /// for U. SaltBytes is hashed into object keys only when the revision is 4.
    /// </summary>
    private static readonly byte[] PaddingBytes;
    private static readonly byte[] SaltBytes;

    /// <summary>
    /// This five-byte scratch buffer is overwritten on each ComputeObjectKey call.
    /// </summary>
    private readonly byte[] objectId;
    private readonly Rc4Cipher rc4;
    private int keyLength;
    private int revision;
    private readonly int P;
    private byte[] O;
    private byte[] U;
    private byte[] encryptionKey;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentEncryptionHandler"/> class.
    /// </summary>
    /// <param name="context">The render context.</param>
    /// <param name="fileId">The file id.</param>
    public DocumentEncryptionHandler(RenderContext4 context, byte[] fileId) : base(context)
    {
        objectId = new byte[5];
        rc4 = new Rc4Cipher();
        var options = context.GetHost().GetEncryptionOptions();
        SetAlgorithm(options.GetContext());
        P = (int)options.GetOptions();
        // For example, -64 is 0xFFFFFFC0 and -3904 is 0xFFFFF0C0. OR-ing one of them sets those
        // high bits whatever the options asked for.
        int defaultPermissions = (revision == 3 || revision == 4) ? -3904 : -64;

        P = P | defaultPermissions;
        // This clears the two lowest bits, so they end up zero in every case.
        P &= ~3;

        byte[] paddingUserPassword = DataHelpers.HasText(options.GetName())
            ? Encoding.UTF8.GetBytes(options.GetName())
            : ArrayUtil.EmptyBytes;

        // If no owner password is given, the file id bytes are used as the owner password.
        byte[] paddingOwnerPassword = DataHelpers.HasText(options.GetPath())
            ? Encoding.UTF8.GetBytes(options.GetPath())
            : fileId;

        // This order is needed: the file key hashes O, and U is encrypted with the file key.
        CalculateOwnerKey(paddingUserPassword, paddingOwnerPassword);
        CalculateEncryptionKey(fileId, paddingUserPassword);
        CalculateUserKey(fileId);
    }

    /// <summary>
    /// Writes the encryption dictionary.
    /// </summary>
    public override void Render(StreamTableWriter writer)
    {
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        writer.WriteRaw(StringDecoder2.GetString(1580290818));
        writer.WriteNameValue(StringDecoder2.GetString(1580290858), string.Format(StringDecoder2.GetString(1580290877), DataHelpers.ToHexString(O)));
        writer.WriteNameValue(StringDecoder2.GetString(1580290865), string.Format(StringDecoder2.GetString(1580290877), DataHelpers.ToHexString(U)));
        writer.WriteNameInteger(StringDecoder2.GetString(1580291016), P);
        writer.WriteNameInteger(StringDecoder2.GetString(1580291011), revision);
        // Revision 2 writes the value 1. Revision 3 writes 2 and 128. Any other revision throws.
        switch (revision)
        {
            case 2:
                writer.WriteNameInteger(StringDecoder2.GetString(1580291034), 1);
                break;
            case 3:
                writer.WriteNameInteger(StringDecoder2.GetString(1580291034), 2);
                writer.WriteNameInteger(StringDecoder2.GetString(1580291053), 128);
                break;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580291043));
        }

        writer.WriteEndArray();
        writer.WriteEnd();
    }

    /// <summary>
    /// Calculates the key for the specified object. Call this function for each new object in the PDF file.
    /// </summary>
    public StreamEncoder ComputeObjectKey(int objectNumber, int generation)
    {
        // The object number's low three bytes and the generation's low two bytes are stored
        // little-endian. For example, object 258 gives bytes 2 and 1 followed by 0.
        objectId[0] = (byte)objectNumber;
        objectId[1] = (byte)(objectNumber >> 8);
        objectId[2] = (byte)(objectNumber >> 16);
        objectId[3] = (byte)generation;
        objectId[4] = (byte)(generation >> 8);

        var md = new PdfMD5();
        md.Update(encryptionKey, encryptionKey.Length);
        md.Update(objectId, objectId.Length);
        if (revision == 4)
        {
            md.Update(SaltBytes, objectId.Length);
        }

        md.Finish();
        byte[] k = md.Digest();

        // The key length is the file key length plus five, capped at 16. A 40-bit key gives 5+5=10
        // bytes, while a 128-bit key gives 21, capped to 16.
        var nb = encryptionKey.Length + 5;
        var len = 16;
        if (nb <= 16)
        {
            len = nb;
        }

        return new StreamEncoder(k, len);
    }

    /// <summary>
    /// Sets the key length and the revision for the specified algorithm.
    /// </summary>
    private void SetAlgorithm(ProfileContext algorithm)
    {
        // Only the two RC4 settings are accepted; any other value throws ArgumentException.
        switch (algorithm)
        {
            case ProfileContext.RC4_40:
                keyLength = 40;
                revision = 2;
                return;
            case ProfileContext.RC4_128:
                keyLength = 128;
                revision = 3;
                return;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580290975));
        }
    }

    /// <summary>
    /// Calculates the owner key (the O entry).
    /// </summary>
    private void CalculateOwnerKey(byte[] userPassword, byte[] ownerPassword)
    {
        O = new byte[32];
        byte[] ownerKey;
        int i, k;

        byte[] pwd = PrepareNewUserPassword(ownerPassword);

        // If the owner bytes are null or empty, the padded user password is hashed instead.
        if (ownerPassword == null || ownerPassword.Length == 0)
            pwd = PrepareNewUserPassword(userPassword);

        ownerKey = new PdfMD5().ComputeHash(pwd);

        var uPass = PrepareNewUserPassword(userPassword);

        // In revision 3, the first keyLength/8 bytes of the digest are rehashed 50 times. The
        // padded user password is then RC4-encrypted 20 times, each pass using key bytes XORed
        // with the pass index (pass 3 uses ownerKey[k]^3).
        if (revision == 3 || revision == 4)
        {
            byte[] mkey = new byte[keyLength / 8];
            var md5 = new PdfMD5();
            try
            {
                for (k = 0; k < 50; k++)
                {
                    Array.Copy(md5.ComputeHash(ownerKey, 0, mkey.Length), 0, ownerKey, 0, mkey.Length);
                }
            }
            finally
            {
                md5.Dispose();
            }

            Array.Copy(uPass, 0, O, 0, 32);
            for (i = 0; i < 20; i++)
            {
                for (k = 0; k < mkey.Length; ++k)
                    mkey[k] = (byte)(ownerKey[k] ^ i);
                rc4.Initialize(mkey);
                rc4.Transform(O);
            }
        }
        else
        {
            // Revision 2 uses only the first five digest bytes as the RC4 key, which is 40 bits.
            rc4.Initialize(ownerKey, 0, 5);
            rc4.Transform(uPass, O);
        }
    }

    /// <summary>
    /// Calculates the encryption key. The file encryption key is a function of the file id and the user password.
    /// </summary>
    private void CalculateEncryptionKey(byte[] fileId, byte[] paddedUserPassword)
    {
        encryptionKey = new byte[keyLength / 8];
        var md = new PdfMD5();

        // The raw password bytes are padded here to exactly 32 bytes before hashing.
        var usr = PrepareNewUserPassword(paddedUserPassword);
        md.Update(usr, usr.Length);

        md.Update(O, O.Length);

        // P is hashed as four little-endian bytes, lowest byte first.
        byte[] ext = new byte[]
        {
            (byte) P,
            (byte) (P >> 8),
            (byte) (P >> 16),
            (byte) (P >> 24)
        };

        md.Update(ext, 4);
        if (fileId != null)
            md.Update(fileId, fileId.Length);
        md.Finish();
        byte[] digest = md.Digest();
        byte[] mkey = new byte[encryptionKey.Length];
        Array.Copy(digest, 0, mkey, 0, encryptionKey.Length);
        // In revision 3, the truncated digest is rehashed 50 times, keeping the first keyLength/8
        // bytes each round.
        if (revision == 3 || revision == 4)
        {
            var m = new PdfMD5();
            try
            {
                for (int k = 0; k < 50; ++k)
                {
                    Array.Copy(m.ComputeHash(mkey), 0, mkey, 0, encryptionKey.Length);
                }
            }
            finally
            {
                if (m != null)
                {
                    m.Dispose();
                }
            }
        }

        Array.Copy(mkey, 0, encryptionKey, 0, encryptionKey.Length);
    }

    /// <summary>
    /// Calculates the user key (the U entry).
    /// </summary>
    private void CalculateUserKey(byte[] fileId)
    {
        U = new byte[32];
        // Revision 3 hashes the padding together with the file id, keeps 16 bytes, and zero-fills
        // the rest. It then runs 20 RC4 passes over the first 16 bytes. This path reads
        // fileId.Length directly, so the file id must be non-null.
        if (revision == 3 || revision == 4)
        {
            var md5 = new PdfMD5();
            md5.Update(PaddingBytes, PaddingBytes.Length);
            md5.Update(fileId, fileId.Length);
            md5.Finish();
            byte[] tempU = md5.Digest();
            Array.Copy(tempU, 0, U, 0, 16);
            for (int k = 16; k < 32; k++)
            {
                U[k] = 0;
            }

            for (int i = 0; i < 20; i++)
            {
                for (int k = 0; k < encryptionKey.Length; k++)
                    tempU[k] = (byte)(encryptionKey[k] ^ i);
                // tempU is reused as the key buffer, and its first encryptionKey.Length bytes are
                // overwritten on every pass.
                rc4.Initialize(tempU, 0, encryptionKey.Length);
                rc4.Transform(U, 0, 16);
            }
        }
        else
        {
            // Revision 2 encrypts the whole padding string with the file key.
            rc4.Initialize(encryptionKey);
            rc4.Transform(PaddingBytes, U);
        }
    }

    /// <summary>
    /// Pads or truncates the user password to exactly 32 bytes.
    /// </summary>
    private static byte[] PrepareNewUserPassword(byte[] userPassword)
    {
        // A 5-byte password fills bytes 0 to 4, and the first 27 padding bytes fill the rest. A
        // 40-byte password is cut to its first 32 bytes.
        var usrPad = new byte[32];
        if (userPassword == null || userPassword.Length == 0)
        {
            Array.Copy(PaddingBytes, 0, usrPad, 0, 32);
            return usrPad;
        }

        Array.Copy(userPassword, 0, usrPad, 0, Math.Min(userPassword.Length, 32));
        if (userPassword.Length < 32)
            Array.Copy(PaddingBytes, 0, usrPad, userPassword.Length, 32 - userPassword.Length);

        return usrPad;
    }
}
