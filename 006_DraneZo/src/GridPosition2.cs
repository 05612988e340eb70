/*
 * Parses, applies and prints a position token made of signed numbers, each followed by a letter: r
 * for radix, x and y for coordinates. A number with a plus sign is relative, and an unsigned
 * non-negative number is absolute. ApplyTo scales each set coordinate by the context's blend alpha
 * and passes it on. ToString rebuilds the token from the fields.
 */
using System.Text;

internal sealed class GridPosition2 : Placeholder
{
    internal bool IsXAbsolute;
    internal bool IsYAbsolute;
    /// <summary>
    /// The values -10 and -32768 mark a field as unset. ToString and ApplyTo skip fields that still
    /// hold them.
    /// </summary>
    private int radix = -10;
    private int y = -32768;
    private int x = -32768;

    public GridPosition2()
    {
    }

    public override string GetName()
    {
        return StringDecoder2.GetString(1581199333);
    }

    public int GetRadix()
    {
        return radix;
    }

    public void SetRadix(int value)
    {
        radix = value;
    }

    public int GetY()
    {
        return y;
    }

    public void SetY(int value)
    {
        y = value;
    }

    public int GetX()
    {
        return x;
    }

    public void SetX(int value)
    {
        x = value;
    }

    public override int ParseToken(string token)
    {
        // Drops the first two characters of the token before scanning.
        token = token.Substring(2);
        StringBuilder sb = new StringBuilder();

        foreach (char c in token.ToCharArray())
        {
            // A letter closes the number collected so far. For example, "+5x-3y" gives x=5
            // relative and y=-3, which is also relative because it is negative. Other characters
            // are skipped.
            if (char.IsLetter(c))
            {
                CheckToken(c, sb);
                sb = new StringBuilder();
            }
            else if (char.IsDigit(c) || c == '-' || c == '+')
            {
                sb.Append(c);
            }
        }

        return 0;
    }

    public override void ApplyTo(IGraphicsContext3 context)
    {
        // A relative zero would not move anything, so it is applied only when the axis is
        // absolute.
        if (y >= -32767 && y <= 32767 && (y != 0 || IsYAbsolute))
        {
            context.SetRotation(PageGeometry.ScaleDividedByCount(y, (int)context.GetBlend().GetAlpha()), IsYAbsolute);
        }

        if (x >= -32767 && (x != 0 || IsXAbsolute))
        {
            context.SetShift(PageGeometry.ScaleDividedByCount(x, (int)context.GetBlend().GetAlpha()), IsXAbsolute);
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(NumberFormatterBase.DefaultLabel);
        sb.Append(StringDecoder2.GetString(1581199333));

        if (radix != -10)
        {
            sb.Append(radix);
            sb.Append('r');
        }

        if (x != -32768)
        {
            if (!IsXAbsolute && x > 0)
            {
                sb.Append('+');
            }

            sb.Append(x);
            sb.Append('x');
        }

        if (y >= -32767)
        {
            if (!IsYAbsolute && y > 0)
            {
                sb.Append('+');
            }

            sb.Append(y);
            sb.Append('y');
        }

        // Uppercases the final character, so "...-3y" ends as "...-3Y".
        char last = sb[sb.Length - 1];

        if (char.IsLower(last))
        {
            sb.Replace(last, char.ToUpper(last), sb.Length - 1, 1);
        }

        return sb.ToString();
    }

    private void CheckToken(char c, StringBuilder sb)
    {
        // A letter with no digits before it changes nothing.
        if (sb.Length == 0)
        {
            return;
        }

        string value = sb.ToString();

        if (c == 'R' || c == 'r')
        {
            // int.Parse throws on a lone sign or on a value that overflows an int.
            radix = int.Parse(value);
        }
        else if (c == 'Y' || c == 'y')
        {
            if (value.IndexOf('+') > -1)
            {
                y = int.Parse(value.Substring(1));
            }
            else
            {
                y = int.Parse(value);
                if (y >= 0)
                {
                    IsYAbsolute = true;
                }
            }
        }
        else
        {
            // Letters other than r, x and y are ignored.
            if (c != 'X' && c != 'x')
            {
                return;
            }

            if (value.IndexOf('+') > -1)
            {
                x = int.Parse(value.Substring(1));
            }
            else
            {
                x = int.Parse(value);
                if (x >= 0)
                {
                    IsXAbsolute = true;
                }
            }
        }
    }

    public bool GetXExplicit()
    {
        return IsXAbsolute;
    }

    public void SetXExplicit(bool value)
    {
        IsXAbsolute = value;
    }

    public bool GetYExplicit()
    {
        return IsYAbsolute;
    }

    public void SetYExplicit(bool value)
    {
        IsYAbsolute = value;
    }
}
