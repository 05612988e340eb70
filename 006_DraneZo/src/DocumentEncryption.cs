/*
 * Wraps a decoder built from security settings so a document's bytes can be encrypted and
 * decrypted. Each constructor fills a SecuritySettings object from its arguments and hands it to
 * DecoderFactory.CreateDecoder. Every getter reads its value back from that decoder's settings
 * rather than from fields of its own. Create inspects the document's encrypt dictionary, picks a
 * path by the filter entry's name and derives the key length from a second entry. The byte and
 * filter-name methods forward straight to the decoder.
 */
using System;

internal sealed class DocumentEncryption
{
    /// <summary>
    /// Set once in a constructor and used by every other member; all state lives in its settings.
    /// </summary>
    private readonly ContentProcessor2 handler;

    /// <summary>
    /// Used by every path of Create. It rejects a null document, or one without an encrypt
    /// dictionary, before any settings are built. No algorithm is set on this path.
    /// </summary>
    public DocumentEncryption(DocumentContext processor, byte[] user, int len, string userPassword, DraneZo.Security.ICustomSecurityHandler encryptionPolicy, DraneZo.Security.CertificateEncryptionOptions certificateEncryptionOptions)
    {
        if (processor == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581107987));
        }

        if (processor.GetEncryptDictionary()==null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581108004));
        }
        SecuritySettings smp = new SecuritySettings();
        smp.Key(user);
        smp.Permissions(processor);
        smp.UserPassword(userPassword);
        smp.KeyLength(len);
        smp.CustomHandler(encryptionPolicy);
        smp.CertificateOptions(certificateEncryptionOptions);
        handler = DecoderFactory.CreateDecoder(smp);
    }
    internal DocumentEncryption(DocumentContext processor, byte[] user, DraneZo.CryptoAlgorithm algorithm)
    {
        if (processor == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581108177));
        }

        SecuritySettings smp = new SecuritySettings();
        smp.Permissions(processor);
        smp.Key(user);
        smp.Algorithm(algorithm);
        handler = DecoderFactory.CreateDecoder(smp);
    }
    /// <summary>
    /// Pairs the Custom algorithm with the supplied handler, so the decoder is built for a
    /// caller-provided scheme.
    /// </summary>
    internal DocumentEncryption(DocumentContext processor, byte[] user, DraneZo.Security.ICustomSecurityHandler encryptionPolicy)
    {
        if (processor == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581108202));
        }

        SecuritySettings smp = new SecuritySettings();
        smp.Permissions(processor);
        smp.Key(user);
        smp.Algorithm(DraneZo.CryptoAlgorithm.Custom);
        smp.CustomHandler(encryptionPolicy);
        handler = DecoderFactory.CreateDecoder(smp);
    }
    /// <summary>
    /// Returns the key length held in the settings.
    /// </summary>
    public int GetVersion()
    {
        return handler.GetSettings().KeyLength();
    }
    public DocumentContext GetDocument()
    {
        return handler.GetSettings().Permissions();
    }
    public DraneZo.CryptoAlgorithm GetAlgorithm()
    {
        return handler.GetSettings().Algorithm();
    }
    public byte[] GetKey()
    {
        return handler.GetSettings().Key();
    }
    /// <summary>
    /// This getter and the next two return the settings' Filter, SubFilter and Version values
    /// respectively.
    /// </summary>
    public string GetOwnerPassword()
    {
        return handler.GetSettings().Filter();
    }
    public string GetUserPassword()
    {
        return handler.GetSettings().SubFilter();
    }
    public string GetSecondaryPassword()
    {
        return handler.GetSettings().Version();
    }

    /// <summary>
    /// Tests the filter name against three names in order, then falls back to a custom handler; the
    /// first match decides the key length and the handler. A missing filter entry, the certificate
    /// name without certificate options, or any other name without a custom handler ends in
    /// NotSupportedException.
    /// </summary>
    internal static DocumentEncryption Create(DocumentContext processor, byte[] user, string userPassword, DraneZo.Security.ICustomSecurityHandler encryptionPolicy, DraneZo.Security.CertificateEncryptionOptions certificateEncryptionOptions)
    {
        if (processor == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581108223));
        }

        INamedValueMap target = processor.GetEncryptDictionary();
        IStreamObject filter = target.GetChild(StringDecoder2.GetString(1580232699));
        if (filter == null)
        {
            throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581119889), string.Empty));
        }

        string filtername = filter.ToString();

        IStreamObject firstObject = target.GetChild(StringDecoder2.GetString(1580727666));
        int len = 0;
        // This filter needs no length or handler, so 0 is passed as the key length.
        if (filtername == StringDecoder2.GetString(1581119988))
        {
            return new DocumentEncryption(processor, user, 0, userPassword, null, null);
        }

        if (filtername == StringDecoder2.GetString(1581245205))
        {
            if (firstObject == null || !firstObject.HasSm())
            {
                throw new NotSupportedException();
            }
            // If reading the length as int throws InvalidPasswordException, it is re-read as uint
            // and decoded by DecodeLength instead.
            try
            {
                len = firstObject.GetSm().GetInt();
                return new DocumentEncryption(processor, user, len, userPassword, null, null);
            }
            catch (DraneZo.InvalidPasswordException)
            {
                var encryption = DocumentEncryption.DecodeLength(firstObject.GetSm().GetUInt());
                return new DocumentEncryption(processor, user, encryption, userPassword, null, null);
            }
        }

        if (filtername == StringDecoder2.GetString(1581119876))
        {
            if (firstObject != null && firstObject.HasSm())
            {
                len = firstObject.GetSm().GetInt();
            }

            if (certificateEncryptionOptions != null)
            {
                return new DocumentEncryption(processor, user, len, userPassword, null, certificateEncryptionOptions);
            }

            throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581119889), filtername));
        }

        // Any other filter name is accepted only with a custom handler; the length is 0 when the
        // entry is missing.
        if (encryptionPolicy != null)
        {
            if (firstObject == null || !firstObject.HasSm())
            {
                return new DocumentEncryption(processor, user, 0, userPassword, encryptionPolicy, null);
            }

            return new DocumentEncryption(processor, user, firstObject.GetSm().GetInt(), userPassword, encryptionPolicy, null);
        }

        throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581119889), filtername));
    }
    /// <summary>
    /// Keeps the low 12 bits and subtracts 0x1000. Example: 0x12345 keeps 0x345 (837); 837 − 4096
    /// wraps in uint, and in the default unchecked context the int cast gives −3259.
    /// </summary>
    private static int DecodeLength(uint flat)
    {
        flat = DocumentEncryption.LowBits(flat);
        return (int)(flat - 0x1000);
    }

    private static uint LowBits(uint flat)
    {
        var value = flat << 20 >> 20;
        return value;
    }

    public byte[] DecryptBytes(byte[] data, int offset, int count)
    {
        return handler.Decrypt(data, offset, count);
    }
    public byte[] EncryptBytes(byte[] data, int offset, int count)
    {
        return handler.Encrypt(data, offset, count);
    }
    public bool IsStreamFilterName(string name)
    {
        return handler.IsStreamFilter(name);
    }
    public bool IsStringFilterName(string name)
    {
        return handler.IsStringFilter(name);
    }
}
