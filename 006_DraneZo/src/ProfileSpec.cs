/*
 * Holds three optional integers, where -1 means unset, and converts them to and from a compact
 * token notation. ParseTokens fills the fields from text. ToString writes the set fields after the
 * prefix, each followed by its letter. ApplyTo passes to a RenderContext2 only the values inside
 * each field's accepted range.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class ProfileSpec : ValueBase3
{
    private int mode = -1;
    private int scale = -1;
    private int sampleRate = -1;
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string Prefix()
    {
        return StringTable5.Lookup(-844201926);
    }

    public int GetMode()
    {
        return mode;
    }
    public void SetMode(int value)
    {
        mode = value;
    }
    
    public int GetScale()
    {
        return scale;
    }
    public void SetScale(int value)
    {
        scale = value;
    }
    
    public int GetSampleRate()
    {
        return sampleRate;
    }
    public void SetSampleRate(int value)
    {
        sampleRate = value;
    }

    /// <summary>
    /// Reads the values from a token string.
    /// </summary>
    public override int ParseTokens(string text) 
    {
        // The first two characters are skipped, so text shorter than two throws
        // ArgumentOutOfRangeException. Digits and dots collect until a letter assigns them: for
        // "xx12.7s3c", 's' sets sampleRate to 12 and 'c' sets mode to 3. Characters such as '-'
        // are ignored, and digits after the last letter are dropped.
        text = text.Substring(2);
        var numberBuilder = new StringBuilder();
        foreach (char c in text.ToCharArray())
        {
            if (char.IsLetter(c))
            {
                ApplyToken(c, numberBuilder);

                numberBuilder = new StringBuilder();
            }
            else if (char.IsDigit(c) || c == '.')
            {
                numberBuilder.Append(c);
            }
        }

        return 0;
    }
    
    public override void ApplyTo(RenderContext2 context)
    {
        if (sampleRate >= 0 && sampleRate <= 32767)
        {
            context.__nb0810a83f722ec5d0abba2b4(sampleRate);
        }

        if (scale >= 0 && scale <= 32767)
        {
            context.__n3b1442fa74d22d127aa34e73(scale);
        }
        
        // Mode is forwarded only for 0, 1, 2 or 6. Scale and sample rate are forwarded for 0 to
        // 32767.
        if ((mode >= 0 && mode <= 2) || mode == 6)
        {
            context.__ncedcc43208d7bc6aa8d93747(mode);
        }
    }

    // private methods
    private void ApplyToken(char c, StringBuilder numberBuilder)
    {
        // A letter with no digits before it changes nothing. Letters other than c, i and s only
        // reset the buffer.
        if (numberBuilder.Length == 0) 
        {
            return;
        }

        if (c == 'C' || c == 'c')
        {
            mode = ParseNumber(numberBuilder.ToString());
        }
        else if (c == 'I' || c == 'i')
        { 
            scale = ParseNumber(numberBuilder.ToString());
        }
        else if (c == 'S' || c == 's')
        {
            sampleRate = ParseNumber(numberBuilder.ToString());
        }
    }

    private static int ParseNumber(string number)
    {
        // The text is parsed as a double and truncated, so "12.7" gives 12. Text such as "1.2.3"
        // throws FormatException, and values beyond int.MaxValue throw OverflowException.
        return checked((int)double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture));
    }
    
    public override string ToString()
    {
        var output = new StringBuilder(bmms);
        output.Append(StringTable5.Lookup(-844201926)); 
        if (sampleRate != -1)
        {
            output.Append(sampleRate);
            output.Append('s');
        }

        if (scale != -1)
        {
            output.Append(scale);
            output.Append('i');
        }

        if (mode != -1)
        {
            output.Append(mode);
            output.Append('c');
        }

        // The last character is uppercased. For example, scale 5 and mode 2 render as the prefix
        // followed by "5i2C".
        var lastIndex = output[output.Length - 1];
        output.Replace(lastIndex, char.ToUpper(lastIndex), output.Length - 1, 1);

        return output.ToString();
    }
}
