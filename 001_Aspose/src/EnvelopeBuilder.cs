/*
 * Builds an EncodedBundle from characters, a DataSource or an EncryptedKeyInfo. The character and
 * source paths turn the input into bytes, pass them through the optional ICryptoPair, and write
 * them through a stream that wraps an in-memory buffer. They then pack the buffered bytes with a
 * key derived from the encoding and the context's cipher. The key-info path instead builds signed
 * data and bundles its raw bytes with the key info's source.
 */
using System;
using System.IO;

internal sealed class EnvelopeBuilder {
    private readonly FormulaContext2 context;
    private readonly IEncodingAware encoding;
    private readonly ICryptoPair cryptoPair;

    public EnvelopeBuilder(FormulaContext2 context, IEncodingAware encoding) : this(context, encoding, null) { }

    /// <summary>
    /// cryptoPair may be null, as the two-argument constructor passes; Encrypt then leaves the data
    /// unchanged.
    /// </summary>
    public EnvelopeBuilder(FormulaContext2 context, IEncodingAware encoding, ICryptoPair cryptoPair) {
        this.context = context;
        this.encoding = encoding;
        this.cryptoPair = cryptoPair;
    }

    public EncodedBundle Build(char[] chars) {
        return Build(Encrypt(TextCodec2.ncn(chars)));
    }

    public EncodedBundle Build(DataSource source) {
        try {
            return Build(Encrypt(source.xmg()));
        } catch (IOException ex) {
            // An IOException from reading the source is rethrown as EncodingException with the
            // original as its cause.
            throw new EncodingException(StringTable.xjd(-301760950) + ex.Message, ex);
        }
    }

    public EncodedBundle Build(EncryptedKeyInfo keyInfo) {
        SignedContentBuilder builder = new SignedContentBuilder(keyInfo);
        FunctionWrapper source = keyInfo.GetSource();
        FunctionWrapper value = (FunctionWrapper) ((IValueHolder) encoding).Value();

        try {
            ContentEnvelope envelope = builder.BuildSignedData(encoding);
            ByteBuffer4 key = new ByteBuffer4(context.Create(((ByteBuffer9) (object) encoding.Encoding()).pjv()).vyu());
            FunctionWrapper cipher = (FunctionWrapper) context.GetCipher();
            return new EncodedBundle(source, value, key, cipher, null, new ByteBuffer4(envelope.GetRawBytes()));
        } catch (Exception ex) {
            throw new EncodingException(StringTable.xjd(-301760600) + ex.Message, ex);
        }
    }

    private EncodedBundle Build(byte[] data) {
        MemoryStream buffer = new MemoryStream();
        IRandomAccess target = ((IValueHolder) encoding).Wrap(buffer);

        try {
            // The using block closes the wrapped stream before buffer.ToArray() is read at the end
            // of the method.
            using (Stream output = target.Stream()) {
                output.Write(data, 0, data.Length);
            }
        } catch (IOException ex) {
            throw new EncodingException(StringTable.xjd(-301760624) + ex.Message, ex);
        }

        // Raw data has no source, so this bundle gets null where the key-info path passes
        // keyInfo.GetSource().
        FunctionWrapper source = null;
        FunctionWrapper value = (FunctionWrapper) ((IValueHolder) encoding).Value();

        ByteBuffer4 key;

        try {
            key = new ByteBuffer4(context.Create(((ByteBuffer9) (object) encoding.Encoding()).pjv()).vyu());
        } catch (Exception ex) {
            throw new EncodingException(StringTable.xjd(-301760600) + ex.Message, ex);
        }

        FunctionWrapper cipher = (FunctionWrapper) context.GetCipher();
        ByteBuffer4 content = new ByteBuffer4(buffer.ToArray());
        return new EncodedBundle(source, value, key, cipher, null, content);
    }

    private byte[] Encrypt(byte[] data) {
        // With no cryptoPair, or if EncryptBlock returns null, the input array itself is returned.
        return cryptoPair?.EncryptBlock(data) ?? data;
    }
}
