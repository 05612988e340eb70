/*
 * Command holding five optional numbers, which it parses from letter-suffixed text, writes back in
 * the same form, and copies into a graphics context's state. Parse gathers digits and dots until
 * it meets a letter, then ApplyValue stores the gathered number in the field that letter selects.
 * Accept converts the x and y offsets with PageGeometry.DivideByTen and the cyan and magenta
 * fields with PageGeometry.InchesToPoints.
 */
using System;
using System.Text;

sealed internal class OffsetCommand : NumberFormatterBase
{
    /// <summary>
    /// Every field uses -1 to mean unset; Accept skips negative values and ToString skips values
    /// that are not above -1.
    /// </summary>
    private Single xOffset = -1f;
    private Single yOffset = -1f;
    private Single cyan = -1f;
    private Single magenta = -1f;
    private Single tint = -1f;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198726);
    }
    public float GetXOffset()
    {
        return xOffset;
    }
    public void SetXOffset(float value)
    {
        xOffset = value;
    }
    public float GetYOffset()
    {
        return yOffset;
    }
    public void SetYOffset(float value)
    {
        yOffset = value;
    }
    public float GetCyan()
    {
        return cyan;
    }
    public void SetCyan(float value)
    {
        cyan = value;
    }
    public float GetMagenta()
    {
        return magenta;
    }
    public void SetMagenta(float value)
    {
        magenta = value;
    }
    public float GetTint()
    {
        return tint;
    }
    public void SetTint(float value)
    {
        tint = value;
    }
    public override int Parse(string text)
    {
        // Skips the first two characters. After that, "12.5x3y" sets xOffset to 12.5 at the 'x'
        // and yOffset to 3 at the 'y'.
        text = text.Substring(2);
        System.Text.StringBuilder digits = new System.Text.StringBuilder();
        foreach (char ch in text.ToCharArray())
        {
            if (System.Char.IsLetter(ch))
            {
                ApplyValue(ch, digits);
                digits = new System.Text.StringBuilder();
            }
            else
            {
                // Any other character, such as a minus sign or a space, is dropped, and digits
                // after the last letter are never applied.
                if (System.Char.IsDigit(ch) || ch == '.')
                {
                    digits.Append(ch);
                }
            }
        }
        return 0;
    }
    public override void Accept(IGraphicsContext3 context)
    {
        // Values above 32767 are ignored, the same as unset ones.
        if ((xOffset >= 0) && (xOffset <= 32767f))
        {
            context.GetState().SetXOffset(PageGeometry.DivideByTen(xOffset));
        }
        if ((yOffset >= 0) && (yOffset <= 32767f))
        {
            context.GetState().SetYOffset(PageGeometry.DivideByTen(yOffset));
        }
        if ((cyan >= 0) && (cyan <= 32767f))
        {
            context.GetState().SetCyan(PageGeometry.InchesToPoints(cyan));
        }
        if ((magenta >= 0) && (magenta <= 32767f))
        {
            context.GetState().SetMagenta(PageGeometry.InchesToPoints(magenta));
        }
        // Only a tint of exactly 0 has an effect here: it resets the state's blend to the
        // context's default.
        if (tint == 0)
        {
            context.GetState().SetBlend(context.GetBlend().GetDefault());
        }
    }
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(DefaultLabel);
        builder.Append(StringDecoder2.GetString(1581198726));
        if (xOffset > -1)
        {
            builder.Append(xOffset.ToString(FourDigitFormat));
            builder.Append('x');
        }
        if (yOffset > -1)
        {
            builder.Append(yOffset.ToString(FourDigitFormat));
            builder.Append('y');
        }
        if (cyan > -1)
        {
            builder.Append(cyan.ToString(FourDigitFormat));
            builder.Append('k');
        }
        if (magenta > -1)
        {
            builder.Append(magenta.ToString(FourDigitFormat));
            builder.Append('l');
        }
        if (tint > -1)
        {
            // Whatever the stored tint is, a literal 0 is written for it.
            builder.Append(0);
            builder.Append('t');
        }
        // Upper-cases the suffix letter of the last field written, so a text ending in 'y' ends in
        // 'Y'.
        char last = builder[builder.Length - 1];
        if (System.Char.IsLower(last))
        {
            builder.Replace(last, System.Char.ToUpper(last), builder.Length - 1, 1);
        }
        return builder.ToString();
    }
    /// <summary>
    /// Maps a suffix letter of either case to its field; an unknown letter throws away the digits
    /// gathered before it.
    /// </summary>
    private void ApplyValue(char letter, System.Text.StringBuilder digits)
    {
        // A letter with no digits in front of it changes nothing, and the field keeps its previous
        // value.
        if (digits.Length == 0)
            return;
        System.String value = digits.ToString();
        if ((letter == 'X') || (letter == 'x'))
        {
            xOffset = System.Single.Parse(value, ParseFormat);
            return;
        }
        if ((letter == 'Y') || (letter == 'y'))
        {
            yOffset = System.Single.Parse(value, ParseFormat);
            return;
        }
        if ((letter == 'K') || (letter == 'k'))
        {
            cyan = System.Single.Parse(value, ParseFormat);
            return;
        }
        if ((letter == 'L') || (letter == 'l'))
        {
            magenta = System.Single.Parse(value, ParseFormat);
            return;
        }
        if ((letter == 'T') || (letter == 't'))
        {
            // Parsed as an integer, so a tint written with a dot, such as "1.5t", throws
            // FormatException.
            tint = System.Int32.Parse(value);
        }
    }
}
