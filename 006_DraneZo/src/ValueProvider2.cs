/*
 * Stands for a null value node: GetValue returns null, SetValue ignores its input, the kind is
 * PdfObjectKind.Null, and an empty copy comes from PdfObjectFactory.CreateNull. The recognition
 * checks look for one decoded text at the start of a reader or a byte array. GetSignerInfo returns
 * a ValueReader that hands writing and reading to the serializer's null routines.
 */
using System;
using System.Threading.Tasks;

internal sealed class ValueProvider2 : NodeBase3, ISignatureVerifier2, IValueBox, IStreamObject
{
    public object GetValue()
    {
        return null;
    }

    public void SetValue(object value)
    {
    }

    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Null;
    }

    public override bool HasFme()
    {
        return true;
    }

    public override IValueBox __nfaa3dc3f1940f06cb52baac2()
    {
        return this;
    }

    protected override IStreamObject CreateEmptyCopy()
    {
        return PdfObjectFactory.CreateNull();
    }

    bool ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        return reader.__nabc78da3cf399db81aff91d9(StringDecoder2.GetString(1580709356), false);
    }

    bool ISignatureVerifier2.Verify(byte[] data)
    {
        return PdfUtility.StartsWithText(data, StringDecoder2.GetString(1580709356));
    }

    /// <summary>
    /// Always reports success without touching the writer.
    /// </summary>
    bool ISignatureVerifier2.__n6cc5dcebac704c97ae696486(IByteWriter writer)
    {
        return true;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Null;
    }

    /// <summary>
    /// Each call builds a new ValueReader around the shared PdfObjectSerializer.Instance.
    /// </summary>
    public override IAsyncWriter GetSignerInfo()
    {
        return new ValueReader(PdfObjectSerializer.Instance);
    }

    private sealed class ValueReader : IAsyncWriter
    {
        private readonly ConverterBase converter;

        public ValueReader(ConverterBase converter)
        {
            this.converter = converter;
        }

        public async Task<long> __n9ceedfcc5d14e82c3e53f786(IByteWriter writer, IStreamObject value)
        {
            return await converter.WriteNullAsync(writer).ConfigureAwait(false);
        }

        /// <summary>
        /// The value argument is ignored here and in the async write and Transfer; only the
        /// converter's null handling runs, and Transfer leaves value as it was passed in.
        /// </summary>
        public long Write(IByteWriter writer, IStreamObject value)
        {
            long result = converter.WriteNull(writer);
            return result;
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject value)
        {
            converter.ReadNull(reader);
        }
    }
}
