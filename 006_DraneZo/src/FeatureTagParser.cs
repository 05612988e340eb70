using System.Text;

internal sealed class FeatureTagParser : NumberFormatterBase
{
    public override string GetKey()
    {
        return "createList";
    }

    private int ordinal = -1;

    public int GetOrdinal()
    {
        var parser = this;
        int result = parser.ordinal;
        return result;
    }

    public void SetOrdinal(int value)
    {
        ordinal = value;
    }

    private int numeral = -1;

    public int GetNumeral()
    {
        var parser = this;
        int result = parser.numeral;
        return result;
    }

    public void SetNumeral(int value)
    {
        numeral = value;
    }

    private int tabular = -1;

    public int GetTabular()
    {
        var parser = this;
        int result = parser.tabular;
        return result;
    }

    public void SetTabular(int value)
    {
        tabular = value;
    }

    /// <summary>
    /// Skips the first two characters of the tag, then collects digits and dots until a letter ends
    /// a token. For example, "3o1n" sets ordinal 3 and numeral 1. The return value is always 0.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        text = text.Substring(2);
        StringBuilder digits = new StringBuilder();
        foreach (char ch in text.ToCharArray())
        {
            if (char.IsLetter(ch))
            {
                ApplyToken(ch, digits);
                digits = new StringBuilder();
            } else if (char.IsDigit(ch) || ch == '.')
            {
                // Characters that are neither letters, digits nor dots are ignored without ending
                // a token.
                digits.Append(ch);
            }
        }

        return 0;
    }

    /// <summary>
    /// Only 0 or 1 switch the ordinal and numeral settings, where 0 means true. A tabular value
    /// from 0 to 4 is converted to an element reference. The value -1 means unset and changes
    /// nothing.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        var parser = this;
        if (parser.ordinal == 1 ||
            parser.ordinal == 0)
        {
            if (parser.ordinal == 0)
            {
                context.__n9637210baba5bdd3c43d880c().__nfcf142247f95e8b8dfdb5964(true);
            } else
            {
                context.__n9637210baba5bdd3c43d880c().__nfcf142247f95e8b8dfdb5964(false);
            }
        }

        if (numeral == 1 ||
            numeral == 0)
        {
            if (numeral == 0)
            {
                context.SetVisible(true);
            } else
            {
                context.SetVisible(false);
            }
        }

        if (tabular >= 0 && tabular <= 4)
        {
            context.__n9637210baba5bdd3c43d880c().__n39ac3a096f81e242d1c11944((ElementRef)tabular);
        }
    }

    private void ApplyToken(char letter, StringBuilder digits)
    {
        // A letter with no digits before it affects only T, which then means tabular 0. Any other
        // letter is ignored.
        if (digits.Length == 0)
        {
            if (letter == 'T' || letter == 't')
            {
                tabular = 0;
            }

            return;
        }

        if (letter == 'O' || letter == 'o')
        {
            // A digit run that contains a dot cannot be parsed as an integer, so int.Parse throws
            // here.
            ordinal = int.Parse(digits.ToString());
            return;
        }

        if (letter == 'N' || letter == 'n')
        {
            numeral = int.Parse(digits.ToString());
            return;
        }

        if (letter == 'T' || letter == 't')
        {
            tabular = int.Parse(digits.ToString());
            return;
        }
    }

    /// <summary>
    /// Rebuilds the tag in parse order and upper-cases the final suffix letter, so ordinal 2 alone
    /// gives "...createList2O".
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(NumberFormatterBase.DefaultLabel);
        builder.Append("createList");
        if (ordinal != -1)
        {
            builder.Append(ordinal);
            builder.Append('o');
        }

        if (numeral != -1)
        {
            builder.Append(numeral);
            builder.Append('n');
        }

        if (tabular != -1)
        {
            builder.Append(tabular);
            builder.Append('t');
        }

        char last = builder[builder.Length - 1];
        builder.Replace(last, char.ToUpper(last), builder.Length - 1, 1);
        return builder.ToString();
    }
}
