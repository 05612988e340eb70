/*
 * Wraps a single header line as text, reports itself as a header-kind stream object, and
 * recognises such a line at the start of raw bytes. The constructor only accepts text holding at
 * least one of two fixed markers, while SetLabel, SetWeight and the nested converter's Transfer
 * replace the text without that check. GetWeight and SetWeight read and rewrite the numeric part
 * of the line. The nested converter writes an instance's label through a shared serializer, or
 * fills an existing instance from a reader.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

internal sealed class KeywordLine : NodeBase3, IWeighted, IStreamObject, ISignatureVerifier2
{
    private string text;

    internal KeywordLine(string value)
    {
        // Throws unless the value holds at least one of the two markers; either one alone is
        // enough, and the rejected value becomes the exception message.
        if (!PdfUtility.ContainsText(value, StringDecoder2.GetString(1581152011)) && !PdfUtility.ContainsText(value, StringDecoder2.GetString(1581152028)))
            throw new ArgumentException(value);

        text = value;
    }

    public string GetLabel()
    {
        return text;
    }

    public void SetLabel(string value)
    {
        text = value;
        // The notification runs after the field is set, so whatever it triggers sees the new text.
        NotifyChanged(true);
    }

    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Header;
    }

    protected override IStreamObject CreateEmptyCopy()
    {
        return PdfObjectFactory.CreateHeaderValue(text);
    }

    bool ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        // Passes the five bytes returned by PeekBytes to the byte-array overload below.
        return ((ISignatureVerifier2)this).Verify(reader.PeekBytes(5));
    }

    bool ISignatureVerifier2.Verify(byte[] data)
    {
        return PdfUtility.StartsWithText(data, StringDecoder2.GetString(1580231395));
    }

    bool ISignatureVerifier2.Exclude(IByteWriter writer)
    {
        return true;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Header;
    }

    public double GetWeight()
    {
        try
        {
            // Takes the three characters starting at index 5 as the number; for example "%XYZ-1.7"
            // gives 1.7.
            double r = double.Parse(text.Substring(5, 3), CultureInfo.InvariantCulture);
            return r;
        }
        catch (Exception)
        {
            // Any parse failure, including text shorter than eight characters, gives 1.0 instead
            // of an exception.
            double result = 1.0;
            return result;
        }
    }

    public void SetWeight(double value)
    {
        // Rebuilds the whole line as a fixed prefix plus the value formatted with an
        // invariant-culture pattern, so any other text the line held is lost.
        text = StringDecoder2.GetString(1581152011) + string.Format(CultureInfo.InvariantCulture.NumberFormat, StringDecoder2.GetString(1581152017), value);
    }

    public override IAsyncWriter GetSignerInfo()
    {
        return new KeywordLineConverter(PdfObjectSerializer.Instance);
    }

    public override string ToString()
    {
        return text;
    }

    private sealed class KeywordLineConverter : IAsyncWriter
    {
        private readonly ConverterBase converter;

        public KeywordLineConverter(ConverterBase converter)
        {
            this.converter = converter;
        }

        public async Task<long> WriteAsync(IByteWriter writer, IStreamObject obj)
        {
            try
            {
                KeywordLine line = (KeywordLine)obj;
                return await converter.WriteHeaderAsync(writer, line.GetLabel()).ConfigureAwait(false);
            }
            catch (InvalidCastException ex)
            {
                // A failed cast means the object passed in is not a KeywordLine; it is rethrown as
                // ConversionException2 carrying only the message.
                throw new ConversionException2(ex.Message);
            }
        }

        public long Write(IByteWriter writer, IStreamObject obj)
        {
            try
            {
                KeywordLine line = (KeywordLine)obj;
                return converter.WriteHeader(writer, line.GetLabel());
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject obj)
        {
            try
            {
                KeywordLine line = (KeywordLine)obj;
                // Sets the private text of the existing instance directly, bypassing the
                // constructor's marker check and SetLabel's change notification.
                line.text = converter.ReadComment(reader);
                // Only texts longer than three characters get the fixed prefix added when it is
                // missing; shorter ones are kept exactly as read.
                if (line.text.Length > 3)
                {
                    if (!line.text.StartsWith(StringDecoder2.GetString(1580271632)))
                        line.text = StringDecoder2.GetString(1580271632) + line.text;
                }

                // Reset is called both before the owner is asked for the current kind and again
                // after the optional comment skip.
                reader.Reset();

                if (reader.Owner().GetCurrentKind() == PdfObjectKind.Comment)
                    converter.SkipComment(reader);

                reader.Reset();
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }
    }
}
