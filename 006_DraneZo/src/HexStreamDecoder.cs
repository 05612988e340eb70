/*
 * Decodes hexadecimal text from input into bytes on output, starting from the beginning of both
 * streams. It takes two digits at a time and stops at '>' or at the end of input.
 */
using System;
using System.IO;
using System.Globalization;

internal sealed partial class HexStreamDecoder : ICodec2 {
    [System.Runtime.CompilerServices.SpecialName]
    public FilterKind Codec()
    {
        return FilterKind.AsciiHexDecode;
    }

    public void Transcode(Stream input, Stream output, int options, params object[] parameters)
    {
        input.Seek(0, SeekOrigin.Begin);
        output.Seek(0, SeekOrigin.Begin);

        try
        {
            var pair = new System.Text.StringBuilder(2);
            int value = 0;
            bool done = false;
            do
            {
                value = input.ReadByte();
                if (value == -1)
                {
                    break;
                }
                char high = (char)value;
                // A '>' in the high position ends decoding without writing a byte.
                if (high == '>')
                {
                    break;
                }
                // Characters for which MathHelper.apcn is true are skipped in both the high
                // and the low position.
                if (MathHelper.apcn(high))
                {
                    continue;
                }

                char low;
                do
                {
                    value = input.ReadByte();
                }
                while (value != -1 && MathHelper.apcn((char)value));
                // A missing or '>' low digit becomes '0' and ends the loop, so a trailing "A>"
                // yields 0xA0.
                if (value != -1)
                {
                    low = (char)value;
                }
                else
                {
                    low = '0';
                    done = true;
                }
                if (low == '>')
                {
                    low = '0';
                    done = true;
                }

                pair.Append(high);
                pair.Append(low);
                try
                {
                    byte decoded = Byte.Parse(pair.ToString(), NumberStyles.HexNumber);

                    output.WriteByte(decoded);
                    pair.Clear();
                }
                catch (Exception error)
                {
                    // This plain Exception is not a SystemException, so it passes the outer catch
                    // unwrapped and carries the failed pair text.
                    throw new Exception(error.Message + StringTable5.Lookup(-844756260) + pair.ToString());
                }
            }
            while (!(done));
        }
        catch (SystemException)
        {
            // Other system errors, such as stream read failures, are replaced by a PdfException
            // with a fixed table message.
            throw new DraneZo.PdfException(StringTable5.Lookup(-844120052));
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSupported()
    {
        return false;
    }
}
