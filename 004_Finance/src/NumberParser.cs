using System;
using System.Text;
using System.Globalization;

/// <summary>
/// Implements parsing of the custom format pattern to obtain the numeric value being
/// typed within the cell when editing.
/// </summary>
internal sealed class NumberParser : IValueProvider
{
    //formatting culture info
    private CultureInfo culture = null;

    //formatting data source
    private LocaleFormat formatSource = null;

    //load options
    private LoadOptions2 options = null;

    //token scanner
    private ICharScanner scanner = null;

    //auxiliary string builder that actually builds normalized format pattern
    private System.Text.StringBuilder formatBuilder = new System.Text.StringBuilder(50);

    //parsed value state
    private CacheEntry2 state = new CacheEntry2();

    /// <param name="culture">a culture to use.</param>
    /// <param name="formatSource">a native format provider.</param>
    /// <param name="options">options that provide the token scanner.</param>
    internal NumberParser(CultureInfo culture, LocaleFormat formatSource, LoadOptions2 options)
        : base()
    {
        this.culture = culture;
        this.formatSource = formatSource;
        this.options = options;
        scanner = options.GetProvider();
        if (scanner == null)
            scanner = new DefaultTokenMatcher(culture, formatSource);
    }

    /// <summary>
    /// Provides access to the culture property.
    /// </summary>
    /// <returns>culture info</returns>
    internal CultureInfo GetCulture()
    {
        return culture;
    }

    /// <summary>
    /// Returns a double value that is a result of parsing cell value being typed.
    /// </summary>
    /// <param name="text">text to parse</param>
    /// <returns>the parsed value or null</returns>
    public object GetValue(string text)
    {
        formatBuilder.Length = 0;
        state.gbz();
        if (text == null || text == string.Empty)
            return null;

        char[] alphabet = text.ToCharArray();
        int pos = 0;
        int e = alphabet.Length;
        int len;
        bool negative = false;
        bool enclosinBrackets = false;
        bool leadingScanned = false;
        while (!leadingScanned && pos < e)
        {
            char ch = alphabet[pos];
            switch (ch)
            {
                case ' ':
                    formatBuilder.Append(' ');
                    pos++;
                    break;
                case '(':
                    if (enclosinBrackets || negative || options.GetValidateOnLoad() == false)
                        return null;
                    enclosinBrackets = true;
                    formatBuilder.Append('(');
                    pos++;
                    break;
                case '-':
                    if (enclosinBrackets || negative)
                        return null;
                    negative = true;
                    pos++;
                    break;
                default:
                    if (state.gca() != null)
                    {
                        leadingScanned = true;
                        break;
                    }
                    len = scanner.PeekTokenOrSkip(alphabet, pos, false);
                    if (len <= 0)
                    {
                        leadingScanned = true;
                        break;
                    }

                    if (pos + len >= alphabet.Length)
                        return null; // Only currency (no digits)

                    state.gca(new string(alphabet, pos, len));
                    formatBuilder.Append(alphabet, pos, len);
                    pos += len;
                    break;
            }
        }

        bool enclosingBracketsAfter = false;
        int trailingCurrencyStart = -1;
        bool trailingScanned = false;
        while (!trailingScanned && e > pos)
        {
            switch (alphabet[e - 1])
            {
                case ' ':
                    e--;
                    break;
                case ')':
                    if (enclosinBrackets && !enclosingBracketsAfter)
                    {
                        e--;
                    }
                    else
                    {
                        return null;
                    }
                    break;
                default:
                    if (trailingCurrencyStart > -1 || state.gca() != null)
                    {
                        //scanning of the trailing literals is done
                        trailingScanned = true;
                        break;
                    }

                    len = scanner.PeekTokenOrSkip(alphabet, e - 1, true);
                    if (len > 0)
                    {
                        e -= len;
                        if (e <= pos)
                            return null; // Only currency (no digits)

                        state.gca(new string(alphabet, e, len));
                    }
                    else
                    {
                        len = scanner.ReadTokenOrSkip(alphabet, e - 1, true);
                        if (len <= 0)
                        {
                            trailingScanned = true;
                            break;
                        }

                        trailingCurrencyStart = e;
                        e -= len;

                        if (e <= pos)
                            return null;

                        state.gcb(new string(alphabet, e, len));

                    }
                    break;
            }
        }

        if (pos >= e)
            return null;

        int digStartPos = formatBuilder.Length;
        bool integralZero = (alphabet[pos] == '0');
        if (integralZero)
        {
            //eating the rest of '0' chars from the start
            pos++;
            if (pos < e)
            {
                formatBuilder.Append('0');
                while (alphabet[pos] == '0')
                {
                    formatBuilder.Append('0');
                    pos++;
                    if (pos == e)
                        break;
                }
            }
        }
        double res = 0.0;
        bool exponentialNotation = false;
        if (pos < e)
        {
            int ngrPos = -1;    //start of the integral group
            while (true)
            {
                //scanning the numeric part of the cell content
                if (alphabet[pos] >= '0' && alphabet[pos] <= '9')
                {
                    //reading the number
                    res = res * 10 + (alphabet[pos] - '0');
                    if (integralZero && ngrPos < 0)
                        formatBuilder.Append('0');
                }
                else if ((len = scanner.ReadToken(alphabet, pos)) > 0)	//reading the decimal separator
                {
                    //the format pattern may have a style of integral group defined before decimal separator
                    if (ngrPos > -1)
                    {
                        if (pos - ngrPos != 4)
                            //not valid
                            return null;
                        ngrPos = -1; //integral group is scanned
                    }
                    pos += len; //skipping the decimal separator
                    if (formatBuilder.Length > digStartPos)
                    {
                        formatBuilder.Append('.');
                        break;
                    }
                    if (digStartPos <= 0 && e >= alphabet.Length && pos != e && (integralZero || !(res < 0.1)))
                        break;
                    formatBuilder.Append(StringTable2.fmp(1901582729));
                    break;
                }
                else if (!integralZero && res < 0.1)
                {
                    return null;
                }
                else if ((len = scanner.PeekToken(alphabet, pos)) > 0)	//scanning the integral group separator
                {
                    if (ngrPos < 0)
                    {
                        //integral separator occures the first time
                        if (!integralZero)
                        {
                            if (formatBuilder.Length < 1 || formatBuilder[formatBuilder.Length - 1] != '#')
                            {
                                formatBuilder.Append('#');
                            }
                        }

                        //appending the integral separator
                        formatBuilder.Append(',');

                        if (integralZero)
                            formatBuilder.Append(StringTable2.fmp(1901460699));
                        else
                            formatBuilder.Append(StringTable2.fmp(1901460639));
                    }
                    else
                    {
                        if (pos - ngrPos != 4)
                            //not valid
                            return null;
                        if (integralZero)
                            formatBuilder.Append(StringTable2.fmp(1901460617));
                    }
                    //storing the position of the group start
                    ngrPos = pos;
                    pos += len;	//moving to the next position

                    //not reached the end of string - continue
                    if (pos < e)
                        continue;
                    else
                        break;
                }
                else
                {
                    if (ngrPos > -1)
                    {
                        //group must contain exactly 3 digits
                        if (pos - ngrPos != 4)
                            //not valid
                            return null;
                        //mark integral group scanning as complete
                        ngrPos = -1;
                    }

                    char ch = alphabet[pos];
                    if (ch == 'E' || ch == 'e')
                    {
                        if (formatBuilder.Length == digStartPos)
                            //nothing has been appended - add the placeholder manually
                            formatBuilder.Append('#');
                        res = parseExponent(alphabet, pos, e, res);
                        if (formatBuilder.Length == 0)
                            return null;
                        exponentialNotation = true;
                        pos = e;
                    }
                    else
                        return null;
                    break;
                }
                pos++;
                if (pos >= e)
                    break;
            }

            //checking the integral group state
            if (ngrPos > -1 && pos - ngrPos != 4)
                return null;
            if (pos >= e)
            {
                //current position has reached the end of the text
                if (!integralZero && res < 0.1)
                    return null;
            }
            else
            {
                //scanning the fractional part

                //saving the decimal fractional position
                int fractionalPos = pos;
                double divider = 0.1;
                do
                {
                    //scanning the digits and convert the fraction to a binary number
                    if (alphabet[pos] >= '0' && alphabet[pos] <= '9')
                    {
                        res += (alphabet[pos] - '0') * divider;
                        divider /= 10;
                    }
                    else
                    {
                        if (!integralZero && res < 0.1 && fractionalPos == pos)
                            return null;
                        char ch = alphabet[pos];
                        if (ch == 'E' || ch == 'e')
                        {
                            if (formatBuilder.Length == digStartPos)
                                //nothing has been appended - add the placeholder manually
                                formatBuilder.Append(StringTable2.fmp(1901582729));

                            char phChar = alphabet[pos - 1] != '0' ? '#' : '0';
                            for (int i = pos - fractionalPos; i > 0; i--)
                                formatBuilder.Append(phChar);
                            res = parseExponent(alphabet, pos, e, res);
                            if (formatBuilder.Length == 0)
                                return null;
                            exponentialNotation = true;
                            pos = e;
                            break;
                        }
                        else
                            return null;
                    }
                    pos++;
                } while (pos < e);

                //the number of decimal positions is unknown so assume it to be equal to the number of decimal digits total.
                //assume zeros to be mandatory if '0' terminates the fractional portion
                //check for exponential notation presence
                if (!exponentialNotation && (formatBuilder.Length > 0 || alphabet[pos - 1] == '0'))
                {
                    if (formatBuilder.Length == digStartPos) //the number has no decimal positions appended yet.
                        formatBuilder.Append(StringTable2.fmp(1901582729)); //appending it manually.
                    char phChar = alphabet[pos - 1] != '0' ? '#' : '0';
                    for (int i = pos - fractionalPos; i > 0; i--)
                        formatBuilder.Append(phChar);
                }
            }
        }

        if (e < alphabet.Length)
        {
            if (formatBuilder.Length == digStartPos)
                //nothing has been appended at this point - adding 0 manually
                formatBuilder.Append('0');

            pos = e;
            e = alphabet.Length;

            if (trailingCurrencyStart > -1)
            {
                res /= 100.0;

                if (exponentialNotation)
                    e = trailingCurrencyStart - state.gcb().Length;
            }

            while (pos < e)
            {
                //trailing text is present
                formatBuilder.Append(alphabet[pos]);
                pos++;
            }
            if (e < alphabet.Length && trailingCurrencyStart < alphabet.Length)
            {
                pos = trailingCurrencyStart;
                e = alphabet.Length;
                while (pos < e)
                {
                    formatBuilder.Append(alphabet[pos]);
                    pos++;
                }
            }
        }

        //creating a native format if the custom format has extra characters to preserve them
        if (formatBuilder.Length > 0)
        {
            if (formatBuilder.Length == digStartPos)
                //nothing has been appended - adding 0 manually
                formatBuilder.Append('0');
            state.gbz(formatBuilder.ToString());
            if (enclosinBrackets)
            {
                formatBuilder.Replace(StringTable2.fmp(1901580989), string.Empty);
                formatBuilder.Replace(StringTable2.fmp(1901580965), string.Empty);
                //format for negative numbers
                formatBuilder.Append(';');
                formatBuilder.Append(state.nvs());
                //storing the numberic format
                state.gbz(formatBuilder.ToString());
            }
        }

        //checking negative/enclosed in brackets sign
        if (negative || enclosinBrackets)
            res = res * -1;

        //setting value
        state.gbz(CellType.Double, res);
        return res;
    }

    /// <summary>
    /// Provides access to the structure that contains the parsed numeric value and it's style.
    /// </summary>
    internal CacheEntry2 GetState()
    {
        return state;
    }

    //parses the exponent notation
    private double parseExponent(char[] data, int pos, int to, double nr)
    {
        formatBuilder.Append(StringTable2.fmp(1901460658));
        pos++;
        if (pos == to)
        {
            formatBuilder.Length = 0;
            return nr;
        }
        bool negative = false;
        //checking the first exponent character
        switch (data[pos])
        {
            case '+':
            case '-':
                negative = data[pos] == '-';
                pos++;
                if (pos == to)
                {
                    formatBuilder.Length = 0;
                    return nr;
                }
                break;
        }
        bool checkZeros = data[pos] == '0';
        int nrEx = 0;
        while (pos < to)
        {
            if (data[pos] >= '0' && data[pos] <= '9')
            {
                if (checkZeros)
                    formatBuilder.Append('0');

                nrEx = (nrEx * 10) + (data[pos] - '0');
                pos++;
            }
            else
            {
                formatBuilder.Length = 0;
                return nr;
            }
        }
        //appending 0 - this is needed for the native format exponential notation
        if (!checkZeros)
            formatBuilder.Append('0');

        return nr * System.Math.Pow(10, negative ? -nrEx : nrEx);
    }

    //obtains a native format for the matching pattern
    public string GetKey()
    {
        return state.nvs();
    }
}
