    /// <summary>
    /// Maps four SampleFormat values to decoded type names. Any other value throws
    /// NotSupportedException, with a message that ends in the format value.
    /// </summary>
    internal sealed class TypeNameMapper
    {
        public static string GetTypeName(SampleFormat format)
        {
            switch (format)
            {
                case SampleFormat.UBYTE:
                    return StringDecoder2.DecodeString(1581202959);
                    
                case SampleFormat.SBYTE:
                    return StringDecoder2.DecodeString(1581203449);
                    
                case SampleFormat.UINT16:
                    return StringDecoder2.DecodeString(1581202994);
                    
                case SampleFormat.SINT16:
                    return StringDecoder2.DecodeString(1581203341);

                default:

                    // String concatenation uses the enum's ToString, which gives the member name,
                    // or the number when the value is not a named member.
                    throw new System.NotSupportedException(StringDecoder2.DecodeString(1581201771) + format);
            }
        }
    }
