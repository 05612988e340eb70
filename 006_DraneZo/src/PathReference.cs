/*
 * Holds a PDF name as raw text and supplies a nested serializer that writes it, reads it back and
 * builds its '/'-prefixed escaped form. Escaping happens only in that encoded form, so GetKey,
 * GetValue and ToString return the unescaped string. Write, WriteAsync and Transfer cast their
 * argument to PathReference and rethrow a failed cast as ConversionException2.
 */
using System;
using System.Text;
using System.Threading.Tasks;

internal sealed class PathReference : NodeBase3, ISignatureVerifier2, INamedValue, IStreamObject
{
    private string name;

    internal PathReference(string value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581152059));
        }
        name = value;
    }

    public string GetKey()
    {
        return name;
    }

    public void SetValue(string value)
    {
        name = value;
        // The new name is stored before the change notice is raised, so anything reacting to it
        // sees the new value.
        NotifyChanged(true);
    }

    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Name;
    }

    public override bool HasYuv()
    {
        return true;
    }

    public override INamedValue GetYuv()
    {
        return this;
    }

    /// <summary>
    /// The copy is built by the factory from the current name, so it starts with the same unescaped
    /// text.
    /// </summary>
    protected override IStreamObject CreateEmptyCopy()
    {
        INamedValue copy = PdfObjectFactory.CreateName(name);
        return copy;
    }

    /// <summary>
    /// Unlike ToString, this conversion yields the escaped form with a leading '/'.
    /// </summary>
    public static implicit operator string(PathReference value)
    {
        return PathLoader.EncodePath(value.name);
    }

    public static implicit operator PathReference(string value)
    {
        return new PathReference(value);
    }

    /// <summary>
    /// A character is unsafe if it needs name escaping. Otherwise printable ASCII from '!' to '~'
    /// is safe, and outside that range only non-whitespace is safe. A space returns false; 'é'
    /// returns true but is still escaped by EncodePath because it exceeds 127.
    /// </summary>
    internal static bool IsSafeChar(char c)
    {
        if (PdfUtility.NeedsNameEscape(c))
        {
            return false;
        }
        if (c < '!' || c > '~')
        {
            return !char.IsWhiteSpace(c);
        }
        return true;
    }

    bool ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        // 47 is the ASCII code for '/', the character EncodePath writes first.
        return reader.PeekByte() == 47;
    }

    bool ISignatureVerifier2.Verify(byte[] data)
    {
        // Only the first byte is checked, and an empty array throws IndexOutOfRangeException.
        return data[0] == 47;
    }

    bool ISignatureVerifier2.CanWrite(IByteWriter writer)
    {
        return true;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Name;
    }

    public string GetValue()
    {
        return GetKey();
    }

    public override IAsyncWriter GetSignerInfo()
    {
        // Each call creates a new loader bound to the shared serializer instance.
        return new PathLoader(PdfObjectSerializer.Instance);
    }

    public override string ToString()
    {
        return name;
    }

    private sealed class PathLoader : IAsyncWriter
    {
        private readonly ConverterBase converter;

        public PathLoader(ConverterBase converter)
        {
            this.converter = converter;
        }

        public async Task<long> WriteAsync(IByteWriter writer, IStreamObject value)
        {
            try
            {
                PathReference reference = (PathReference)value;
                return await converter.WriteNameAsync(writer, reference.GetValue()).ConfigureAwait(false);
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }

        public long Write(IByteWriter writer, IStreamObject value)
        {
            try
            {
                PathReference reference = (PathReference)value;
                return converter.WriteName(writer, reference.GetValue());
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject value)
        {
            try
            {
                PathReference reference = (PathReference)value;
                string read = converter.ReadName(reader);
                // The existing object's field is overwritten directly, so SetValue's change notice
                // is not raised.
                reference.name = read;
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }

        public static string EncodePath(string value)
        {
            // The capacity is only a starting estimate, and the builder grows when escapes
            // lengthen the output. One three-byte UTF-8 character alone becomes nine characters.
            StringBuilder builder = new StringBuilder(value.Length * 2 + 1);
            builder.Append('/');
            string text = value;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // Safe ASCII is copied as is, so "A B" encodes as '/', 'A', then '#' with the two
                // hex digits of 0x20, then 'B'.
                if (PathReference.IsSafeChar(c) && c <= 127)
                {
                    builder.Append(c);
                }
                else if (c > 255)
                {
                    // Characters above 255 are written as their UTF-8 bytes, each escaped with
                    // two hex digits.
                    int count = char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]) ? 2 : 1;
                    // A surrogate pair is encoded together as one four-byte sequence. A lone
                    // surrogate is encoded alone, which Encoding.UTF8 replaces with the bytes for
                    // U+FFFD. For example, '€' (U+20AC) yields escapes for E2, 82 and AC.
                    foreach (byte b in Encoding.UTF8.GetBytes(text.ToCharArray(i, count)))
                    {
                        builder.Append('#');
                        builder.Append(PdfUtility.FormatHexChars((int)b, 2));
                    }
                    // The index skips the low surrogate already encoded, and the loop increment
                    // then moves past it.
                    i += count - 1;
                }
                else
                {
                    builder.Append('#');
                    // Characters 128 to 255 and unsafe ASCII are escaped from the character code
                    // itself, so 'é' gives the single byte E9, not its UTF-8 pair.
                    builder.Append(PdfUtility.FormatHexChars((int)c, 2));
                }
            }
            return builder.ToString();
        }
    }
}
