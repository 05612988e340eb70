/*
 * Wraps a single bool as a document object and exposes it through the flag, signature-check and
 * stream-object interfaces. Changes made through SetValue or IFlagValue.SetFlag raise a change
 * notification. ValueSerializer.Transfer writes the field directly, so it raises none. The nested
 * serializer hands writing and reading to a shared converter, and implicit operators convert to
 * and from plain bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal sealed class PdfBoolean : NodeBase3, ISignatureVerifier2, IFlagValue, IStreamObject
{
    private bool value;

    internal PdfBoolean(bool value)
    {
        this.value = value;
    }

    public bool GetValue()
    {
        return this.value;
    }

    public void SetValue(bool value)
    {
        this.value = value;
        base.NotifyChanged(true);
    }

    [SpecialName]
    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Boolean;
    }

    [SpecialName]
    public override bool HasFwk()
    {
        return true;
    }

    public override IFlagValue GetFwk()
    {
        IFlagValue flagValue = this;
        return flagValue;
    }

    protected override IStreamObject CreateEmptyCopy()
    {
        // The copy carries the current value and is created through the factory, not the
        // constructor.
        IFlagValue copy = PdfObjectFactory.CreateBoolean(this.value);
        return copy;
    }

    public static implicit operator bool(PdfBoolean item)
    {
        return item.value;
    }

    /// <summary>
    /// Each conversion from bool allocates a new PdfBoolean.
    /// </summary>
    public static implicit operator PdfBoolean(bool value)
    {
        PdfBoolean item = new PdfBoolean(value);
        return item;
    }

    bool ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        // Only the first four bytes peeked from the reader are checked.
        return ((ISignatureVerifier2)this).Verify(reader.PeekBytes(4));
    }

    bool ISignatureVerifier2.Verify(byte[] header)
    {
        int signature = 0;
        // Folds the four bytes big-endian into one int, e.g. bytes 0, 0, 1, 2 give 258; a header
        // shorter than four bytes throws IndexOutOfRangeException.
        for (int i = 0; i < 4; i++)
        {
            signature = signature << 8;
            signature = signature + header[i];
        }

        // Only these two signatures are accepted; any other value returns false.
        if (signature == 1953658213 || signature == 1717660787)
        {
            return true;
        }

        return false;
    }

    bool ISignatureVerifier2.CanWrite(IByteWriter writer)
    {
        return true;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Boolean;
    }

    bool IFlagValue.GetFlag()
    {
        return this.GetValue();
    }

    void IFlagValue.SetFlag(bool value)
    {
        this.SetValue(value);
    }

    public override IAsyncWriter GetSignerInfo()
    {
        return new PdfBoolean.ValueSerializer(PdfObjectSerializer.Instance);
    }

    public override string ToString()
    {
        return this.value.ToString();
    }

    private sealed class ValueSerializer : IAsyncWriter
    {
        private readonly ConverterBase serializer;

        public ValueSerializer(ConverterBase serializer)
        {
            this.serializer = serializer;
        }

        public async Task<long> WriteAsync(IByteWriter writer, IStreamObject item)
        {
            PdfBoolean booleanItem = (PdfBoolean)item;
            return await this.serializer.WriteBooleanAsync(writer, booleanItem).ConfigureAwait(false);
        }

        public long Write(IByteWriter writer, IStreamObject item)
        {
            PdfBoolean booleanItem = (PdfBoolean)item;
            return this.serializer.WriteBoolean(writer, booleanItem);
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject item)
        {
            // The reader is reset before the boolean is read into the existing item; if the item
            // is not a PdfBoolean, the cast failure is rethrown as ConversionException2.
            reader.Reset();
            try
            {
                PdfBoolean target = (PdfBoolean)item;
                bool read = this.serializer.ReadBoolean(reader);
                target.value = read;
            }
            catch (InvalidCastException invalidCastException)
            {
                throw new ConversionException2(invalidCastException.Message);
            }
        }
    }
}
