/*
 * Holds a whole part and a fraction part, each a ushort, with a cached 4-byte packed-decimal form.
 * Setting either part clears the cache, and GetEncoded rebuilds it on demand. SetEncoded reads
 * both parts back out of the first four bytes. ToString and ToFloat treat the fraction's formatted
 * digits as the digits after the point.
 */
using System;

internal sealed class PackedRatio : ICloneable
{
    private ushort whole;
    private ushort fraction;
    private byte[] encoded;

    public PackedRatio(ushort whole, ushort fraction)
    {
        this.whole = whole;
        this.fraction = fraction;
    }

    public ushort GetWhole()
    {
        return whole;
    }

    public void SetWhole(ushort value)
    {
        whole = value;
        encoded = null;
    }

    public ushort GetFraction()
    {
        return fraction;
    }

    public void SetFraction(ushort value)
    {
        fraction = value;
        encoded = null;
    }

    public byte[] GetEncoded()
    {
        if (encoded == null)
        {
            Encode();
        }
        return encoded;
    }

    internal void SetEncoded(byte[] value)
    {
        encoded = value;
        // Reads big-endian pairs, so bytes 00 01 50 00 give whole 1 and fraction 0x5000 = 20480.
        whole = (ushort)((encoded[0] << 8) + encoded[1]);
        fraction = (ushort)((encoded[2] << 8) + encoded[3]);
    }

    public override string ToString()
    {
        if (fraction == 0)
        {
            return whole.ToString(StringDecoder2.GetString(1580565930)) + StringDecoder2.GetString(1580468732);
        }
        return whole.ToString(StringDecoder2.GetString(1580565930)) + StringDecoder2.GetString(1580704052)
            + fraction.ToString(StringDecoder2.GetString(1580565930)).TrimEnd('0');
    }

    internal float ToFloat()
    {
        switch (whole)
        {
            case 0:
                if (fraction == 0)
                {
                    return 0f;
                }
                // 20480 is what SetEncoded yields from bytes 50 00, so it maps straight to .5.
                if (fraction == 20480)
                {
                    return 0.5f;
                }
                return FractionToFloat(fraction);
            case 1:
                if (fraction == 0)
                {
                    return 1f;
                }
                return 1f + FractionToFloat(fraction);
            case 2:
                if (fraction == 0)
                {
                    return 2f;
                }
                if (fraction == 20480)
                {
                    return 2.5f;
                }
                return 2f + FractionToFloat(fraction);
            case 3:
                if (fraction == 0)
                {
                    return 3f;
                }
                return 3f + FractionToFloat(fraction);
        }

        if (fraction == 0)
        {
            // Any whole part above 3 is formatted and then parsed back, so the format must yield
            // plain decimal digits.
            return Convert.ToUInt16(whole.ToString(StringDecoder2.GetString(1580565930)));
        }
        return Convert.ToUInt16(whole.ToString(StringDecoder2.GetString(1580565930))) + FractionToFloat(fraction);
    }

    public object Clone()
    {
        PackedRatio copy = new PackedRatio(whole, fraction);
        if (encoded != null)
        {
            // Copies the cached bytes so that the clone and the original do not share one array.
            copy.encoded = new byte[encoded.Length];
            Array.Copy(encoded, copy.encoded, encoded.Length);
        }
        return copy;
    }

    private void Encode()
    {
        encoded = new byte[4];
        string wholeText = whole.ToString(StringDecoder2.GetString(1580565930));
        if (wholeText.Length < 4)
        {
            // Left-pads to four digits, so "12" becomes "0012".
            wholeText = new string('0', 4 - wholeText.Length) + wholeText;
        }

        string fractionText = fraction.ToString(StringDecoder2.GetString(1580565930));
        PadFraction(ref fractionText);

        string digits = wholeText + fractionText;
        int index = 0;
        byte highNibble = 0;
        // Packs each pair of digits into one byte with the high nibble first. For example, "0012"
        // + "5000" gives 00 12 50 00.
        for (int i = 0; i < digits.Length; i++)
        {
            byte digit = (byte)(digits[i] - '0');
            if (i % 2 == 0)
            {
                highNibble = digit;
            }
            else
            {
                encoded[index] = (byte)(highNibble << 4 | digit);
                index++;
            }
        }
    }

    private void PadFraction(ref string text)
    {
        if (text.Length < 4)
        {
            // Right-pads, so "5" becomes "5000", which keeps the digit as the first one after the
            // point.
            text = text + new string('0', 4 - text.Length);
        }
    }

    private float FractionToFloat(ushort value)
    {
        string text = value.ToString(StringDecoder2.GetString(1580565930));
        // Scales by the digit count, so text "25" gives 25 / 100 = 0.25.
        double scale = Math.Pow(10d, text.Length);
        return (float)(Convert.ToUInt16(text) / scale);
    }
}
